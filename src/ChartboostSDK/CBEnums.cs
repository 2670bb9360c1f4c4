/*
 * Chartboost option lists for status bar handling, level type codes and click failure reasons.
 */
using System.Runtime.CompilerServices;

namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect
    }

    public enum CBLevelType
    {
        /// <summary>
        /// Level types start at one, and each value is set by hand, so zero matches no level type.
        /// </summary>
        HIGHEST_LEVEL_REACHED=1,
        CURRENT_AREA=2,
        CHARACTER_LEVEL=3,
        OTHER_SEQUENTIAL=4,
        OTHER_NONSEQUENTIAL=5
    }

    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }
}
