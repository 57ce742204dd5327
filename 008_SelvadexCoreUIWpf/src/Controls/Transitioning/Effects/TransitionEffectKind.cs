/*
 * Presets that CommonEffectsFactory expands into opening and closing effects.
 */
namespace Selvadex.Core.UI.Wpf.Controls.Transitioning.Effects
{
    public enum TransitionEffectKind
    {
        FadeInOut, ZoomFadeInOut
    }
}
