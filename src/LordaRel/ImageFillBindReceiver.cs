/*
 * Eases an image's fill amount toward the latest bound number. Bound values only set the target,
 * and each frame moves the fill part of the way there.
 */
using UnityEngine;
using UnityEngine.UI;
namespace LordaRel
{
    /// <summary>
    /// Class to receive data binding and have associated image fill effect.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageFillBindReceiver : MonoBehaviour, IBindingReceiver
    {
        private Image _im;

        public float CurrentVal
        {
            get
            {
                return _im.fillAmount;
            }

            set
            {
                _im.fillAmount = value;
            }
        }

        private float targetVal;

        public float speed = 3;

        void Awake()
        {
            _im = GetComponent<Image>();
        }

        public void UpdateFloatBindValue(float val)
        {
            targetVal = val;
        }

        public void UpdateIntBindValue(int val)
        {
            targetVal = val;
        }

        /// <summary>
        /// Text values are ignored, so the fill stays where it is.
        /// </summary>
        public void UpdateStringBindValue(string val)
        {
        }

        void Update()
        {
            // Each frame moves a fraction deltaTime × speed of the remaining gap, about 5% at 60
            // fps with speed 3. The fill therefore eases in without overshooting, since Lerp
            // clamps that fraction to 1.
            CurrentVal = Mathf.Lerp(CurrentVal, targetVal, Time.deltaTime * speed);
        }
    }
}
