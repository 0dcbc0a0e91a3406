/*
 * Shakes this object around its starting position for a set time, then puts it back. A new shake
 * request is ignored while isRunning is set.
 */
using UnityEngine;
using System.Collections;

public class SelvavoShake : MonoBehaviour
{
    public float shakeDuration, magnitude;
    public bool isRunning;
    void Start()
    {
    }
    public void ShakeCamera(float magnitude, float duration)
    {
        if (!isRunning)
        {
            shakeDuration = duration;
            this.magnitude = magnitude;
            StartCoroutine(Shake());
        }
    }
    IEnumerator Shake()
    {
        isRunning = true;
        float elapsed = 0.0f;
        Vector3 originalCamPos = transform.position;

        while (elapsed < shakeDuration)
        {
            elapsed += Time.deltaTime;
            float percentComplete = elapsed / shakeDuration;
            // The shake keeps full strength for the first 75% of the time, then falls linearly to
            // zero. At 90%, 4 * 0.9 - 3 = 0.6, so the shake is at 0.4 of magnitude.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;

            x *= magnitude * damper;
            y *= magnitude * damper;
            transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
            yield return null;
        }
        transform.position = originalCamPos;
        isRunning = false;
    }
}
