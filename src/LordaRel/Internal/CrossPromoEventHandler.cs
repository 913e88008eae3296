/*
 * Declares an empty component that adds no behaviour of its own.
 */
using UnityEngine;

namespace LordaRel.Internal
{
    public class CrossPromoEventHandler : MonoBehaviour
    {
    }
}
