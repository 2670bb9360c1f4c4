/*
 * Declares TextMesh Pro enums and plain value structs for per-link, per-vertex, per-mesh, per-page
 * and per-sprite data. The structs hold fields only and have no methods, so whatever fills them
 * must set every field itself. Copying a struct copies its fields, but the array fields in
 * TMP_MeshInfo are references, so copies still share those arrays.
 */
using System;
using UnityEngine;


namespace TMPro {
    /// <summary>
    /// Render is zero, so an unset field of this type means Render.
    /// </summary>
    public enum TextRenderFlags
    {
        Render,
        DontRender,
        GetPreferredSizes
    }

    /// <summary>
    /// Percentage is the default zero value.
    /// </summary>
    public enum MaskingOffsetMode { Percentage, Pixel }

    public enum MaskingTypes { MaskOff, MaskHard, MaskSoft }

    public enum TagUnits { Pixels, FontUnits, Percentage }

    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }

    /// <summary>
    /// Character is zero, so a default-initialised entry reads as Character.
    /// </summary>
    public enum TMP_CharacterType { Character, Sprite }


    /// <summary>
    /// Structure containing information about Links contained in the text object.
    /// </summary>
    public struct TMP_LinkInfo
    {
        public int hashCode;

        /// <summary>
        /// Index of the first character of the given Link.
        /// </summary>
        public int firstCharacterIndex;

        /// <summary>
        /// Index of the last character of the given Link.
        /// </summary>
        public int lastCharacterIndex;

        /// <summary>
        /// Number of characters that make up the given Link.
        /// </summary>
        public int characterCount;
    }


    /// <summary>
    /// Holds one vertex's position, two texture coordinate sets, colour, normal and tangent.
    /// </summary>
    public struct TMP_Vertex {
        public Vector3 position;
        public Vector2 uv;
        public Vector2 uv2;
        public Color32 color;
        public Vector3 normal;
        public Vector4 tangent;
    }


    /// <summary>
    /// Every array here is null in a default instance until it is assigned.
    /// </summary>
    public struct TMP_MeshInfo
    {
        public Vector3[] vertices;
        public Vector2[] uv0s;
        public Vector2[] uv2s;
        public Color32[] vertexColors;
        public Vector3[] normals;
        public Vector4[] tangents;
        public UIVertex[] uiVertices;
        /// <summary>
        /// Jagged array whose inner UIVertex arrays are allocated separately and may differ in
        /// length.
        /// </summary>
        public UIVertex[][] meshArrays;
    }


    /// <summary>
    /// Structure used to store information about each page of text.
    /// </summary>
    public struct TMP_PageInfo
    {
        /// <summary>
        /// Index of the first visible character of this page.
        /// </summary>
        public int firstCharacterIndex;

        /// <summary>
        /// Index of the last visible character of this page.
        /// </summary>
        public int lastCharacterIndex;

        /// <summary>
        /// Ascender of the line of text designated by the character index at line level.
        /// </summary>
        public float ascender;

        /// <summary>
        /// Baseline of the line of text designated by the character index at line level.
        /// </summary>
        public float baseLine;

        /// <summary>
        /// Descender of the line of text designated by the character index at line level.
        /// </summary>
        public float descender;
    }


    /// <summary>
    /// A default instance has all three indices at zero, which is also a valid index, so zero alone
    /// does not mark an unset entry.
    /// </summary>
    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }


    /// <summary>
    /// Processing is zero and Completed is one.
    /// </summary>
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }
}
