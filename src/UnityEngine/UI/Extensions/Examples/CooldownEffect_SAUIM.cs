/*
 * Sets the CutOff of a SoftMaskScript on the same object from a CooldownButton's progress, so the
 * mask follows the cooldown each frame.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour
    {
        public CooldownButton cooldown;
        SoftMaskScript sauim;

        // Use this for initialization
        void Start()
        {
            if (cooldown == null)
                Debug.LogError("Missing Cooldown Button assignment");
            sauim = GetComponent<SoftMaskScript>();
        }

        // Update is called once per frame
        void Update()
        {
            // Mathf.Lerp clamps its fraction, so CutOff stays between 0 and 1.
            sauim.CutOff = Mathf.Lerp(0, 1, cooldown.CooldownTimeElapsed / (float)cooldown.CooldownTimeout);
        }
    }
}
