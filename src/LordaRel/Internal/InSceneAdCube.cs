/*
 * Declares a MonoBehaviour with no members, so adding it adds no behaviour.
 */
using UnityEngine;

namespace LordaRel.Internal
{
    public class InSceneAdCube : MonoBehaviour
    {
    }
}
