/*
 * Holds one upgrade step's stat changes for a car and adds them to the car's collision, input and
 * driving components when applied. It then reveals an optional mesh with a shrink-in tween. The
 * _applied flag lets each config instance apply only once, so repeated calls don't stack the
 * deltas.
 */
namespace Assets.Scripts.Upgrades.Cars
{
    using DG.Tweening;
    using System;
    using UnityEngine;

    [Serializable]
    public class CarUpgradeConfig
    {
        public float Health;
        public float SteeringOneInputPer;
        public float Accelleration;
        public float TopSpeed;
        public GameObject MeshToShow;

        private bool _applied;

        public void Apply(GameObject go)
        {
            if (_applied)
                return;

            // Each zero field is skipped, so the matching component is only looked up when its
            // delta is set.
            if (Health != 0)
                go.GetComponent<CarCollisionBehavior>().Health += Health;

            if (SteeringOneInputPer != 0)
                go.GetComponent<CarInputBehavior>().OneInputPer += SteeringOneInputPer;

            if (Accelleration != 0 || TopSpeed != 0)
            {
                var drivingBehavior = go.GetComponent<CarBasicDrivingBehavior>();
                drivingBehavior.Accelleration += Accelleration;
                drivingBehavior.TopSpeed += TopSpeed;
            }

            if(MeshToShow != null)
            {
                MeshToShow.SetActive(true);
                // Starting at double scale and tweening to one over one second makes the mesh
                // shrink into place.
                MeshToShow.transform.localScale = Vector3.one * 2;
                MeshToShow.transform.DOScale(Vector3.one,1).Play();
            }

            _applied = true;
        }
    }
}
