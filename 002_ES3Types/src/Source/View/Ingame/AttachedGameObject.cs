/*
 * Each LateUpdate, after other movement, places this object 10 units above and 2 units back along
 * z from its target; without a target it stays put.
 */
using DG.Tweening;
using UnityEngine;

namespace Source.View.Ingame
{
    public class AttachedGameObject : MonoBehaviour
    {
        [SerializeField] private Transform _target;

        private bool _isTargetNotNull;
    
        private void Start()
        {
            _isTargetNotNull = _target != null;
        }

        private void LateUpdate()
        {
            if (!_isTargetNotNull)
                return;

            transform.position = _target.position + Vector3.back * 2 + Vector3.up * 10;
        }
    }
}
