/*
 * Attaches a validation rule to the WPF binding of each member control that an
 * EntityContentControl has built, and feeds an externally supplied ValidationResult into those
 * rules so the bound controls show the errors. Setting EntityContentControl, or a MetadataChanged
 * event from it, removes the old rules from their bindings and builds new ones, kept in
 * validationRules by binding. Assigning ValidationResult, directly or through
 * SetValidationResultForEntity, gives each rule the errors that pass the entity filter, makes its
 * binding validate again, and queues a MarkInvalid on the dispatcher when the rule's last result
 * failed. FocusValidationError uses the same rule lookup to move keyboard focus to the control
 * whose rule holds a given error.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Wpf;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows.Input;
using Selvadex.Core.Validation;
using ValidationResult = Selvadex.Core.Validation.ValidationResult;
using ValidationError = Selvadex.Core.Validation.ValidationError;

namespace Selvadex.Core.UI.Controls.Wpf
{
    public class EntityValidationRules : FrameworkElement
    {
        /// <summary>
        /// Entity that errors are filtered by; null lets errors for every entity through. Only
        /// SetValidationResultForEntity assigns it.
        /// </summary>
        private object entity;

        /// <summary>
        /// Keyed by each member's target binding, so a rebuild can remove every rule from exactly
        /// the binding it was added to.
        /// </summary>
        private readonly Dictionary<Binding, EntityMemberValidationRule> validationRules = new Dictionary<Binding, EntityMemberValidationRule>();

        /// <summary>
        /// The old value is passed on so the handler can unsubscribe from the previous control's
        /// MetadataChanged event.
        /// </summary>
        public static readonly DependencyProperty EntityContentControlProperty =
            DependencyProperty.Register("EntityContentControl", typeof(EntityContentControl), typeof(EntityValidationRules),
                new PropertyMetadata(
                    (d, e) =>
                    {
                        ((EntityValidationRules)d).OnEntityContentControlChanged((EntityContentControl)e.OldValue);
                    }));

        /// <summary>
        /// Any new value, null included, reruns OnValidationResultChanged. Assigning the same
        /// object again raises no change callback, so the rules are not refreshed.
        /// </summary>
        public static readonly DependencyProperty ValidationResultProperty =
            DependencyProperty.Register("ValidationResult", typeof(ValidationResult), typeof(EntityValidationRules),
                new PropertyMetadata(
                    (d, e) =>
                    {
                        ((EntityValidationRules)d).OnValidationResultChanged();
                    }));

        /// <summary>
        /// The new format is copied into the existing rules; rules built later read the property
        /// when they are created.
        /// </summary>
        public static readonly DependencyProperty ErrorContentFormatProperty =
            DependencyProperty.Register("ErrorContentFormat", typeof(string), typeof(EntityValidationRules),
                new PropertyMetadata((d, e) =>
                {
                    ((EntityValidationRules)d).OnErrorContentFormatChanged((string)e.NewValue);
                }));

        public EntityContentControl EntityContentControl
        {
            get { return (EntityContentControl)GetValue(EntityContentControlProperty); }
            set { SetValue(EntityContentControlProperty, value); }
        }

        public ValidationResult ValidationResult
        {
            get { return (ValidationResult)GetValue(ValidationResultProperty); }
            set { SetValue(ValidationResultProperty, value); }
        }

        public string ErrorContentFormat
        {
            get { return (string)GetValue(ErrorContentFormatProperty); }
            set { SetValue(ErrorContentFormatProperty, value); }
        }

        /// <summary>
        /// The entity is stored before the result because assigning ValidationResult runs
        /// OnValidationResultChanged at once, and that filters by entity.
        /// </summary>
        public void SetValidationResultForEntity(ValidationResult validationResult, object e)
        {
            entity = e;

            ValidationResult = validationResult;
        }

        /// <summary>
        /// For each rule the member control is looked up; unbuilt controls and errors for another
        /// entity are skipped. Focus is queued at Normal priority, so if several rules hold the
        /// error, the last queued focus wins.
        /// </summary>
        public void FocusValidationError(ValidationError validationError)
        {
            foreach (var validationRule in this.validationRules.Values)
            {
                MemberUIMetadata memberMetadata = this.EntityContentControl.EntityMetadata[validationRule.MemberPath];

                MemberUIBuilder memberUIBuilder = this.EntityContentControl.EntityUIBuilder.GetMemberValueUIBuilder(memberMetadata);

                var targetElement = (UIElement)memberUIBuilder.Control;

                if (targetElement != null)
                {
                    if (entity == null || entity == validationError.Entity)
                    {
                        if (validationRule.ContainsValidationError(validationError))
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                            {
                                Keyboard.Focus(targetElement);
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also runs with the current control as oldValue on MetadataChanged; it unsubscribes first
        /// and resubscribes at the end, keeping one subscription. Rules are always taken off the
        /// old bindings before any new ones are built.
        /// </summary>
        protected virtual void OnEntityContentControlChanged(EntityContentControl oldValue)
        {
            if (oldValue != null)
            {
                oldValue.MetadataChanged -= EntityContentControl_MetadataChanged;
            }

            foreach (var vr in validationRules)
            {
                vr.Key.ValidationRules.Remove(vr.Value);
            }

            validationRules.Clear();

            if (this.EntityContentControl == null)
                return;

            // With no EntityUIBuilder no rules are built, but the MetadataChanged subscription is
            // still made below.
            if (this.EntityContentControl.EntityUIBuilder != null)
            {
                foreach (var memberMetadata in this.EntityContentControl.EntityUIBuilder.EntityMetadata.Members.Values)
                {
                    MemberUIBuilder memberValueUIBuilder = this.EntityContentControl.EntityUIBuilder.GetMemberValueUIBuilder(memberMetadata);

                    var targetElement = (UIElement)memberValueUIBuilder.Control;

                    // Members whose control has not been built get no rule.
                    if (targetElement != null)
                    {
                        // The explicit cast throws if the member builder does not implement
                        // IWpfMemberUIBuilder.
                        Binding binding = ((IWpfMemberUIBuilder)memberValueUIBuilder).GetTargetBinding(targetElement);

                        var validationRule = new EntityMemberValidationRule(memberMetadata.MemberName);
                        validationRule.ErrorContentFormat = ErrorContentFormat;

                        // Dictionary.Add throws if two members return the same Binding instance.
                        validationRules.Add(binding, validationRule);

                        binding.ValidationRules.Add(validationRule);
                    }
                }
            }

            this.EntityContentControl.MetadataChanged += EntityContentControl_MetadataChanged;
        }

        /// <summary>
        /// Does nothing until the content control has metadata. Each rule gets only the matching
        /// errors; for example, with entity set to X, an error whose Entity is Y is dropped, while
        /// a null entity keeps all errors.
        /// </summary>
        protected virtual void OnValidationResultChanged()
        {
            if (this.EntityContentControl?.EntityMetadata != null)
            {
                foreach (var validationRule in this.validationRules.Values)
                {
                    MemberUIMetadata memberMetadata = this.EntityContentControl.EntityMetadata[validationRule.MemberPath];

                    MemberUIBuilder memberValueUIBuilder = this.EntityContentControl.EntityUIBuilder.GetMemberValueUIBuilder(memberMetadata);

                    var targetElement = (UIElement)memberValueUIBuilder.Control;

                    BindingExpression bindingExpression = ((IWpfMemberUIBuilder)memberValueUIBuilder).GetTargetBindingExpression(targetElement);

                    if (this.ValidationResult == null)
                    {
                        validationRule.ValidationResult = null;
                    }
                    else
                    {
                        validationRule.ValidationResult = this.ValidationResult
                            .Where(e => entity == null || e.Entity == this.entity)
                            .ToArray();
                    }

                    // Validation is forced in whichever direction the binding runs: a
                    // OneWayToSource binding validates when it pushes to the source, while other
                    // modes get validation on target updates and a target refresh.
                    if (bindingExpression.ParentBinding.Mode == BindingMode.OneWayToSource)
                    {
                        bindingExpression.UpdateSource();
                    }
                    else
                    {
                        validationRule.ValidatesOnTargetUpdated = true;
                        bindingExpression.UpdateTarget();
                    }

                    // A failed last result is also shown by marking the binding invalid after the
                    // current dispatcher work. The binding expression is fetched again when the
                    // queued action runs.
                    if (validationRule.LastValidationResult != null && !validationRule.LastValidationResult.IsValid)
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                            new Action(() =>
                            {
                                bindingExpression = ((IWpfMemberUIBuilder)memberValueUIBuilder).GetTargetBindingExpression(targetElement);

                                System.Windows.Controls.Validation.MarkInvalid(bindingExpression, new System.Windows.Controls.ValidationError(validationRule, bindingExpression)
                                {
                                    ErrorContent = validationRule.LastValidationResult.ErrorContent
                                });
                            }
                        ));
                    }
                }
            }
        }

        /// <summary>
        /// Rules built later take ErrorContentFormat when they are created.
        /// </summary>
        protected void OnErrorContentFormatChanged(string newValue)
        {
            foreach (var vr in validationRules.Values)
            {
                vr.ErrorContentFormat = newValue;
            }
        }

        /// <summary>
        /// Rebuilds the rules for the current control whenever its metadata changes.
        /// </summary>
        void EntityContentControl_MetadataChanged(object sender, EventArgs e)
        {
            this.OnEntityContentControlChanged(this.EntityContentControl);
        }
    }
}
