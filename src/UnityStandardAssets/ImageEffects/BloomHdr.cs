/*
 * Declares an Auto/On/Off mode enum and a Screen/Add blend enum.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode {
        Auto = 0,
        On = 1,
        Off = 2,
    }

    public enum BloomScreenBlendMode {
        Screen = 0,
        Add = 1,
    }
}
