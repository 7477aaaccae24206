// Stand-in for Unity's Standard Assets image effects: the menu's camera blur, a plain Behaviour.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : Behaviour { }
}
