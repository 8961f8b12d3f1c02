/*
 * A MonoBehaviour that moves toward the target its finder gives, taps it on arrival and asks the
 * finder for the next one. Init fixes its Id and name from the contract; SetContract, also used
 * later when the contract is prolonged, sets the speed from the settings and a new finder.
 */
using UnityEngine;

namespace Sh.Location.AutoClicker
{
    /// <summary>
    /// A helper that walks the location at its settings' speed and taps the targets its finder
    /// picks, while its contract lasts.
    /// </summary>
    public class AutoClicker : MonoBehaviour
    {
        public int Id { get; private set; }
        public AutoClickerContract Contract { get; private set; }

        private AutoClickerTargetFinder _finder;
        private float _speed;
        private bool _paused;

        public void Init(AutoClickerContract contract)
        {
            Id = contract.GetAutoClickerId();
            name = "AutoClicker_" + Id;
            SetContract(contract);
        }

        public void SetContract(AutoClickerContract contract)
        {
            Contract = contract;
            _speed = DataHelper.AutoClicker.Get(contract.GetAutoClickerId()).Speed;
            // A fresh finder per contract, so the target search starts over whenever the contract
            // is replaced.
            _finder = new AutoClickerTargetFinder(contract, transform);
        }

        private void Update()
        {
            if (_paused)
                return;

            IAutoClickerTarget target = _finder.GetCurrent();
            if (target == null)
                return;

            Vector3 targetPosition = target.GetTargetPosition();
            // MoveTowards never overshoots: at speed 2 and 0.5 s per frame it steps 1 unit, and a
            // target 0.4 away is reached exactly, so the equality check below holds on arrival.
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, _speed * Time.deltaTime);
            if (transform.position != targetPosition)
                return;

            if (target.CanClick())
                target.Click();
            // The finder moves on whether or not the target could be clicked.
            _finder.GetNext();
        }

        public void Pause()
        {
            _paused = true;
        }

        public void SetEditorState(bool editorEnabled)
        {
            // Hidden while the location editor is open, like units.
            gameObject.SetActive(!editorEnabled);
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }
    }
}
