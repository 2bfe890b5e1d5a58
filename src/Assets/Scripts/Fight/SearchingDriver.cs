/*
 * Moves a driver object on foot between its starting spot and a warehouse, using the driver's
 * MoveToTarget component for movement and its Animator for the running pose. The constructor
 * records the start spot and subscribes to arrival. RunToWarehouse or RunToCar each set a flag and
 * a target. ReachedTarget reads that flag to decide which event to raise, then clears both flags.
 */
using UnityEngine;
using Assets.Scripts.EventClasses;
using UnityEngine.Events;

namespace Assets.Scripts.Fight {
    /// <summary>Driver who searches for chests</summary>
    public class SearchingDriver: IInfoText {

        bool _searching;
        bool _runningBack;

        Transform _warehouse;
        GameObject _driver;
	    Animator _anim;
        Transform _startPos;
        public DefaultEvent OnBackAtCar = new DefaultEvent();
        public DefaultEvent OnArrivedAtWarehouse = new DefaultEvent();
        bool _runningToCar;
        bool _runningToWarehouse;

        MoveToTarget _moveToTarget;

        public SearchingDriver(GameObject driver, Transform warehouse) {
            _driver = driver;
            _warehouse = warehouse;
            _anim = _driver.GetComponentInChildren<Animator>();
            _moveToTarget = driver.GetComponent<MoveToTarget>();
            _moveToTarget.OnTargetReached.AddListener(ReachedTarget);

            // MoveToTarget takes a Transform, so the current position is kept on an extra scene
            // object, which is destroyed once the driver is back.
            GameObject go = new GameObject("tmpTransformDriverStartPos");
            go.transform.position = _driver.transform.position;
            _startPos = go.transform;
        }

        public string InfoText { get { return _driver.name + "\n<size=-10>Searching</size>"; } }

        public void RunToWarehouse() {
            _runningToWarehouse = true;
			_anim.SetBool ("Jump_b", false);
            _anim.SetFloat("Speed_f", 1);
            
            _moveToTarget.Target = _warehouse;
        }

        public void RunToCar() {
            // The driver was deactivated on arrival at the warehouse, so it is shown again before
            // it starts running back.
            _driver.SetActive(true);
            _anim.SetFloat("Speed_f", 1);
            _runningToCar = true;
            _moveToTarget.Target = _startPos;
        }

        void ReachedTarget() {
            if (_runningToWarehouse) {
                _driver.SetActive(false);
                OnArrivedAtWarehouse.Invoke();
            }
            if (_runningToCar) {
                //reached my startpos -> no more running 
                Object.Destroy(_startPos.gameObject);
                OnBackAtCar.Invoke();
            }

            _runningToWarehouse = false;
            _runningToCar = false;
        }
    }
}
