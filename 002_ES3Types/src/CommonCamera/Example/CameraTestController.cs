/*
 * Forwards its public Refresh and Shake calls to the CameraController assigned in the inspector,
 * which must be set there before either is called.
 */
using UnityEngine;

namespace CommonCamera.Example
{
    public class CameraTestController : MonoBehaviour
    {
        [SerializeField]
        private CameraController controller;

        [Enum(typeof(CameraTypes))]
        [SerializeField]
        private string cameraType;

        public void Refresh()
        {
            controller.TestRefresh();
        }

        public void Shake()
        {
            controller.Shake();
        }
    }
}
