/*
 * Expands a TransitionEffectKind preset and an optional duration into arrays of effect objects:
 * one for opening and one for closing. TransitionTrigger calls both methods when its CommonEffect
 * is set. When the duration is null, the parameterless effect constructors are used, so each
 * effect keeps its own 200 ms default.
 */
using System.Windows;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public class CommonEffectsFactory
    {
        public TransitionEffect[] GetOpeningEffects(TransitionEffectKind commonEffectKing, Duration? commonEffectDuration)
        {
            switch (commonEffectKing)
            {
                case TransitionEffectKind.FadeInOut:
                    return new TransitionEffect[] { commonEffectDuration.HasValue ? new FadeInEffect(commonEffectDuration.Value) : new FadeInEffect() };
                case TransitionEffectKind.ZoomFadeInOut:
                    // Example: with 300 ms, a hidden element starts at half size and grows to 1
                    // while fading in, both over the same 300 ms.
                    return commonEffectDuration.HasValue 
                        ? new TransitionEffect[] { new ZoomInEffect(commonEffectDuration.Value, 0.5), new FadeInEffect(commonEffectDuration.Value) }
                        : new TransitionEffect[] { new ZoomInEffect(0.5), new FadeInEffect() };
                default:
                    // Any other kind gives null, and TransitionTrigger passes the result through
                    // NullToEmpty before looping.
                    return null;
            }
        }

        public TransitionEffect[] GetClosingEffects(TransitionEffectKind commonEffectKing, Duration? commonEffectDuration)
        {
            switch (commonEffectKing)
            {
                case TransitionEffectKind.FadeInOut:
                    return new TransitionEffect[] { commonEffectDuration.HasValue ? new FadeOutEffect(commonEffectDuration.Value) : new FadeOutEffect() };
                case TransitionEffectKind.ZoomFadeInOut:
                    // This mirrors the opening case. The zoom shrinks back toward the same 0.5
                    // factor while the fade goes to opacity 0, so a closing ends where an opening
                    // starts.
                    return commonEffectDuration.HasValue
                        ? new TransitionEffect[] { new ZoomOutEffect(commonEffectDuration.Value, 0.5), new FadeOutEffect(commonEffectDuration.Value) }
                        : new TransitionEffect[] { new ZoomOutEffect(0.5), new FadeOutEffect() };
                default:
                    return null;
            }
        }
    }
}
