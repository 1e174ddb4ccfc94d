/*
 * Demo component that adds 200 main money on Start, saved immediately.
 */
using UnityEngine;

namespace Belnetor.ResourcesFramework.Demo
{
    public class TestAddMoney : MonoBehaviour
    {
        private void Start()
        {
            MainMoneyHandler.Instance.AddResource(200);
        }
    }
}
