// A small working replacement of the EZ Camera Shake package's CameraShaker, with the calls the scripts make: a shake
// offsets the camera's local position at random, scaled by its magnitude, rising over its fade-in and dying over its
// fade-out; when the last shake ends the camera is left where it was.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        readonly List<float[]> shakes = new List<float[]>();
        readonly System.Random random = new System.Random();
        Vector3 rest;

        void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (shakes.Count == 0)
                rest = transform.localPosition;
            shakes.Add(new[] { magnitude, fadeInTime, fadeOutTime, 0f });
        }

        void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (float[] shake in shakes)
            {
                shake[3] += Time.deltaTime;
                float strength = shake[3] < shake[1] ? shake[3] / shake[1] : 1 - (shake[3] - shake[1]) / shake[2];
                offset = offset + new Vector3(Noise(), Noise(), Noise()) * (shake[0] * Mathf.Clamp01(strength));
            }
            if (shakes.RemoveAll(s => s[3] >= s[1] + s[2]) > 0 && shakes.Count == 0)
                transform.localPosition = rest;
            else if (shakes.Count > 0)
                transform.localPosition = rest + offset;
        }

        float Noise()
        {
            return (float)(random.NextDouble() * 2 - 1);
        }
    }
}
