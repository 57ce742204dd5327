/*
 * Abstract base for a builder that owns the control of one entity member. Value routes every read
 * and write through the abstract LoadMemberValue and SetMemberValue, with the protected value
 * field as the exchange point with the control.
 */
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata;

namespace Selvadex.Core.UI.UIBuilding 
{
	public abstract class MemberUIBuilder : IUIBuilder 
	{
		private readonly MemberUIMetadata memberMetadata;
		
		protected object value;

		[Assert]
		protected MemberUIBuilder(MemberUIMetadata memberMetadata) 
		{
			this.memberMetadata = memberMetadata;
		}

		public MemberUIMetadata MemberMetadata
		{
			get {
				return memberMetadata;
			}
		}

		public object Value
		{
			// Each read first pulls the control content into value, so subclasses must assign the
			// field in LoadMemberValue.
			get {
				LoadMemberValue();

				return value;
			}
			set {
				this.value = value;

				SetMemberValue();
			}
		}

		public abstract object Control { get; }

		public IReadOnlyControlStrategy ReadOnlyControlStrategy { get; set; }

		public string ID { get; set; }

		public abstract bool IsBuilt { get; }

		protected virtual bool SpecifyRequiredStyle
		{
			get { return MemberMetadata.IsRequired; }
		}

		public abstract object Build(object parent);

		public abstract void Attach(object control);

		public abstract void Refresh();

		protected abstract void LoadMemberValue();

		protected abstract void SetMemberValue();
	}
}
