/*
 * Declares option enums for image effects such as anti-aliasing, bloom, depth of field, colour
 * correction, edge detection, lens flare, sun shafts and tweak modes. Several give explicit
 * numbers, so the stored integer carries meaning and is not just the position in the list.
 */
using UnityEngine;

public enum AAMode
{
    FXAA2,
    FXAA3Console,
    FXAA1PresetA,
    FXAA1PresetB,
    NFAA,
    SSAA,
    DLAA,
}

public enum BloomScreenBlendMode
{
    Screen = 0,
    Add = 1
}

public enum BokehDestination
{
    Background = 1,
    Foreground = 2,
    /// <summary>
    /// This combines both flags, 1 | 2 = 3, so a value can be tested bit by bit for background or
    /// foreground.
    /// </summary>
    BackgroundAndForeground = (Background | Foreground),
}

public enum ColorCorrectionMode
{
    Simple,
    Advanced,
}

public enum Dof34QualitySetting
{
    OnlyBackground = 1,
    BackgroundAndForeground = 2
}

public enum DofBlurriness
{
    Low = 1,
    High = 2,
    VeryHigh = 4
}

public enum DofResolution
{
    High = 2,
    Medium = 3,
    Low = 4
}

public enum EdgeDetectMode
{
    Thin,
    Thick,
}

public enum HDRBloomMode
{
    Auto,
    On,
    Off
}

public enum LensflareStyle34
{
    Ghosting = 0,
    Anamorphic = 1,
    Combined = 2

}

public enum ShaftsScreenBlendMode
{
    Screen = 0,
    Add = 1
}

public enum SunShaftsResolution
{
    Low = 0,
    Normal = 1,
    High = 2
}

public enum TweakMode34
{
    Basic = 0,
    Complex = 1
}
