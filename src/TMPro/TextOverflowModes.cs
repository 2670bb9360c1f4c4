/*
 * Lists the ways text can treat content that overflows its area.
 */
using UnityEngine;

namespace TMPro
{
    public enum TextOverflowModes
    {
        Overflow,
        Ellipsis,
        Masking,
        Truncate,
        ScrollRect,
        Page
    }
}
