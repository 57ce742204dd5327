/*
 * Holds a watched property, a value and a set of effects, and builds from them a WPF DataTrigger
 * for one given element. CreateDataTrigger binds to the element's own property and copies the
 * value. It then asks each effect to attach itself: the explicit opening effects, the explicit
 * closing effects, and finally any preset effects from the factory. An effect plays on enter or on
 * exit according to its base class, not the collection it sits in. Effects change the element's
 * opacity and render transform during setup, based on its visibility at that moment.
 */
using System.Windows;
using System.Windows.Data;

using Selvadex.Core.ComponentModel;
using Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning
{
    /// <summary>
    /// Defines animation action that occurs when a <see cref="DataTrigger"/> associated
    /// property has a given value. The opening effects play when the property takes the specified
    /// value, and the closing effects play when the property leaves it.
    /// </summary>
    public class TransitionTrigger : DependencyObject
    {
        /// <summary>
        /// This is the binding path on the element passed to CreateDataTrigger.
        /// </summary>
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(
            "TargetProperty", typeof(DependencyProperty), typeof(TransitionTrigger), new FrameworkPropertyMetadata());

        /// <summary>
        /// Copied into DataTrigger.Value when the trigger is built, so changing it later does not
        /// affect triggers already built.
        /// </summary>
        public static readonly DependencyProperty TriggerValueProperty = DependencyProperty.Register(
            "TriggerValue", typeof(object), typeof(TransitionTrigger), new FrameworkPropertyMetadata());

        /// <summary>
        /// Null means no preset, and only the explicit collections are used.
        /// </summary>
        public static readonly DependencyProperty CommonEffectProperty = DependencyProperty.Register(
            "CommonEffect", typeof(TransitionEffectKind?), typeof(TransitionTrigger), new FrameworkPropertyMetadata());

        /// <summary>
        /// Used only for preset effects. When it is null, each preset effect keeps its 200 ms
        /// default.
        /// </summary>
        public static readonly DependencyProperty CommonEffectDurationProperty = DependencyProperty.Register(
            "CommonEffectDuration", typeof(Duration?), typeof(TransitionTrigger), new FrameworkPropertyMetadata());

        /// <summary>
        /// No default collection is created, so this is null until assigned. CreateDataTrigger
        /// passes it through NullToEmpty.
        /// </summary>
        public static readonly DependencyProperty OpeningEffectsProperty = DependencyProperty.Register(
            "OpeningEffects", typeof(TransitionEffectsCollection), typeof(TransitionTrigger), new PropertyMetadata());

        public static readonly DependencyProperty ClosingEffectsProperty = DependencyProperty.Register(
            "ClosingEffects", typeof(TransitionEffectsCollection), typeof(TransitionTrigger), new PropertyMetadata());

        public DependencyProperty TargetProperty
        {
            get { return (DependencyProperty)GetValue(TargetPropertyProperty); }
            set { SetValue(TargetPropertyProperty, value); }
        }

        public object TriggerValue
        {
            get { return GetValue(TriggerValueProperty); }
            set { SetValue(TriggerValueProperty, value); }
        }

        public TransitionEffectKind? CommonEffect
        {
            get { return (TransitionEffectKind?)GetValue(CommonEffectProperty); }
            set { SetValue(CommonEffectProperty, value); }
        }

        public Duration? CommonEffectDuration
        {
            get { return (Duration?)GetValue(CommonEffectDurationProperty); }
            set { SetValue(CommonEffectDurationProperty, value); }
        }

        public TransitionEffectsCollection OpeningEffects
        {
            get { return (TransitionEffectsCollection)GetValue(OpeningEffectsProperty); }
            set { SetValue(OpeningEffectsProperty, value); }
        }

        public TransitionEffectsCollection ClosingEffects
        {
            get { return (TransitionEffectsCollection)GetValue(ClosingEffectsProperty); }
            set { SetValue(ClosingEffectsProperty, value); }
        }

        public DataTrigger CreateDataTrigger(FrameworkElement element)
        {
            var dataTrigger = new DataTrigger();
            // The source is the element itself, so the trigger watches the element's own property
            // and not its DataContext.
            dataTrigger.Binding = new Binding { Path = new PropertyPath(TargetProperty), Source = element };
            dataTrigger.Value = TriggerValue;

            // A closing effect placed in OpeningEffects still goes to the exit actions, because
            // its base class chooses where its storyboard is attached.
            foreach (var effect in OpeningEffects.NullToEmpty())
            {
                effect.SetupDataTrigger(this, dataTrigger, element);
            }
            foreach (var effect in ClosingEffects.NullToEmpty())
            {
                effect.SetupDataTrigger(this, dataTrigger, element);
            }
            // Preset effects are set up after the explicit ones. If both include zoom effects, the
            // first zoom effect creates the shared scale transform and the preset ones reuse it.
            if (CommonEffect.HasValue)
            {
                foreach (var effect in factory.GetOpeningEffects(CommonEffect.Value, CommonEffectDuration).NullToEmpty())
                {
                    effect.SetupDataTrigger(this, dataTrigger, element);
                }
                foreach (var effect in factory.GetClosingEffects(CommonEffect.Value, CommonEffectDuration).NullToEmpty())
                {
                    effect.SetupDataTrigger(this, dataTrigger, element);
                }
            }

            return dataTrigger;
        }

        /// <summary>
        /// Each trigger creates its own factory, which holds no state of its own.
        /// </summary>
        public CommonEffectsFactory factory = new CommonEffectsFactory();
    }
}
