/*
 * Binds an entity object to a generated UI. Member metadata drives a factory that creates one
 * value builder and one label builder per member. A layout then builds the controls and is handed
 * this builder. After that, LoadEntityValue copies editable control values into the entity's
 * properties and records each FormatException in ParseErrors. SetEntityValue pushes property
 * values back into the controls, skipping members that failed to parse. Refresh, RefreshMember,
 * LoadEntityValue and SetEntityValue all do nothing until the layout reports IsBuilt.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding.Exceptions;
using Selvadex.Core.Utils;
using System.Reflection;

namespace Selvadex.Core.UI.UIBuilding
{
	public class EntityUIBuilder : IUIBuilder
	{
		private readonly EntityUIMetadata entityMetadata;
		/// <summary>
		/// Both dictionaries are keyed by MemberName and filled once, in CreateMemberUIBuilders; a
		/// member added to the metadata later has no entry, so the indexer lookups below would
		/// throw KeyNotFoundException.
		/// </summary>
		private readonly IDictionary<string, MemberUIBuilder> memberValueBuilders;
		private readonly IDictionary<string, MemberUIBuilder> memberLabelBuilders;
		/// <summary>
		/// Replaced by a fresh instance on every LoadEntityValue call, so it only holds errors from
		/// the latest load.
		/// </summary>
		protected ParseErrors parseErrors;

		private bool isBuilt;
		private IEntityUILayout layout;
		private IUIBuilderFactory uiBuilderFactory;

		[Assert]
		public EntityUIBuilder(EntityUIMetadata entityMetadata, IUIBuilderFactory uiBuilderFactory, IEntityUILayout layout)
		{
			memberValueBuilders = new Dictionary<string, MemberUIBuilder>();
			memberLabelBuilders = new Dictionary<string, MemberUIBuilder>();

			this.entityMetadata = entityMetadata;
			UIBuilderFactory    = uiBuilderFactory;

			Layout = layout;
			parseErrors = new ParseErrors();

			// Runs last because it reads EntityMetadata and UIBuilderFactory; being a virtual call
			// from a constructor, an override runs before any derived constructor body.
			CreateMemberUIBuilders();
		}

		[Assert]
		public EntityUIBuilder(Type entityType, IUIBuilderFactory uiBuilderFactory, IEntityUILayout layout)
		{
			memberValueBuilders = new Dictionary<string, MemberUIBuilder>();
			memberLabelBuilders = new Dictionary<string, MemberUIBuilder>();
			
			entityMetadata = CreateDefaultEntityUIMetadata(entityType);

			UIBuilderFactory = uiBuilderFactory;
			Layout = layout;
			parseErrors = new ParseErrors();

			CreateMemberUIBuilders();
		}

		public EntityUIMetadata EntityMetadata
		{
			get {
				return entityMetadata;
			}
		}

		public IEntityUILayout Layout
		{
			get { return layout; }

			[Assert] set {
				layout = value;
			}
		}

		public string ID { get; set; }

		public bool IsBuilt
		{
			get {
				return isBuilt;
			}
		}

		public IUIBuilderFactory UIBuilderFactory
		{
			get { return uiBuilderFactory; }

			[Assert] set {
				uiBuilderFactory = value;
			}
		}

		public ParseErrors ParseErrors
		{
			[DebuggerStepThrough]
			get { return parseErrors; }
		}

		[Log]
		public object Build(object parent)
		{
			// The layout receives this builder and so can reach the virtual member getters;
			// isBuilt is set only after Build returns, so a layout that throws leaves it false.
			object result = Layout.Build(parent, EntityMetadata, this);
			isBuilt = true;
			return result;
		}

		[Log]
		public void Refresh()
		{
			if (Layout.IsBuilt) {
				foreach (MemberUIMetadata memberMetadata in EntityMetadata.Members.Values) {
					MemberUIBuilder memberUIBuilder = memberLabelBuilders[memberMetadata.MemberName];

					if (memberUIBuilder.IsBuilt) {
						memberUIBuilder.Refresh();
					}

					memberUIBuilder = memberValueBuilders[memberMetadata.MemberName];

					if (memberUIBuilder.IsBuilt) {
						memberUIBuilder.Refresh();
					}
				}
			}
		}

		[Log]
		[Assert]
		public void RefreshMember([AssertNotNullEmpty] string memberName)
		{
			if (Layout.IsBuilt) {
				// The unknown-name check happens only once the layout is built; before that any
				// name is silently ignored.
				if (!EntityMetadata.Members.ContainsKey(memberName)) {
					throw new UIBuildingException(string.Format("Member '{0}' not found in target entity metadata.", memberName));
				}

				MemberUIBuilder memberUIBuilder = memberLabelBuilders[memberName];

				if (memberUIBuilder.IsBuilt) {
					memberUIBuilder.Refresh();
				}

				memberUIBuilder = memberValueBuilders[memberName];

				if (memberUIBuilder.IsBuilt) {
					memberUIBuilder.Refresh();
				}
			}
		}

		[Log]
		[Assert]
		public void LoadEntityValue(object entity)
		{
			// Reset even when the layout is not built, so errors from a previous load never reach
			// SetEntityValue.
			parseErrors = new ParseErrors(entity);

			if (Layout.IsBuilt) {
				using (new UIBuildingContext(UIBuildingContextType.LoadingEntityValues)) {
					foreach (MemberUIMetadata memberMetadata in EntityMetadata.Members.Values) {
						MemberUIBuilder memberUIBuilder = memberValueBuilders[memberMetadata.MemberName];

						// Members whose current edit mode is not Editable are skipped, so their
						// properties are not written from the control.
						if (memberUIBuilder.IsBuilt && memberUIBuilder.MemberMetadata.GetCurrentEditMode()== MemberEditMode.Editable) {
							try {
								SetPropertyValue(entity, memberMetadata, memberUIBuilder.Value);
							} catch (FormatException e) {
								HandleFormatException(e, entity, memberMetadata);
							}
						}
					}
				}
			}

		}

		[Log]
		public void SetEntityValue(object entity)
		{
			if (Layout.IsBuilt && (entity != null)) {
				using (new UIBuildingContext(UIBuildingContextType.SavingEntityValues)) {
					foreach (MemberUIMetadata memberMetadata in EntityMetadata.Members.Values) {
						MemberUIBuilder memberUIBuilder = memberValueBuilders[memberMetadata.MemberName];

						// Members that failed to parse are left alone, so their control keeps the
						// input that could not be converted instead of showing the entity's old
						// value.
						if (memberUIBuilder.IsBuilt && !parseErrors.ContainsKey(memberMetadata.MemberName)) {
							memberUIBuilder.Value = GetPropertyValue(entity, memberMetadata);
						}
					}
				}
			}
		}

		public virtual MemberUIBuilder GetMemberLabelUIBuilder(MemberUIMetadata memberMetadata)
		{
			MemberUIBuilder result = memberLabelBuilders[memberMetadata.MemberName];
			// ID is copied onto the member builder each time it is handed out, so a later change
			// to ID reaches it on the next call.
			result.ID = ID;
			return result;
		}

		public virtual MemberUIBuilder GetMemberValueUIBuilder(MemberUIMetadata memberMetadata)
		{
			MemberUIBuilder result = memberValueBuilders[memberMetadata.MemberName];
			result.ID = ID;
			return result;
		}

		protected virtual object GetPropertyValue(object entity, MemberUIMetadata memberMetadata)
		{
			// Public and non-public instance properties are both reachable by member name.
			return PropertyUtils.GetPropertyValue(entity, memberMetadata.MemberName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		protected virtual void SetPropertyValue(object entity, MemberUIMetadata memberMetadata, object propertyValue)
		{
			PropertyUtils.SetPropertyValue(entity, memberMetadata.MemberName, propertyValue, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, false);
		}

		protected virtual void CreateMemberUIBuilders()
		{
			foreach (MemberUIMetadata memberMetadata in EntityMetadata.Members.Values) {
				memberValueBuilders.Add(memberMetadata.MemberName, UIBuilderFactory.CreateMemberValueUIBuilder(memberMetadata));
				memberLabelBuilders.Add(memberMetadata.MemberName, UIBuilderFactory.CreateMemberLabelUIBuilder(memberMetadata));
			}
		}

		protected virtual EntityUIMetadata CreateDefaultEntityUIMetadata(Type entityType)
		{
			EntityUIMetadata result = EntityUIMetadata.CreateDefault(entityType, false);

			if (result == null) {
				throw new ArgumentException("Target entity type has no EntityUIMetadataAttribute or ResourceEntityUIMetadataAttribute applied, cannot create UI Metadata.");
			}

			return result;
		}

		protected virtual void HandleFormatException(Exception e, object entity, MemberUIMetadata member)
		{
			// Override to change how a failed conversion is reported; the default keys it by
			// member name.
			parseErrors.Add(member.MemberName, e);
		}
	}
}
