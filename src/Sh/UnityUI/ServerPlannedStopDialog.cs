/*
 * Planned server stop notice whose StopsTutor reports true. A coroutine started in Awake refreshes
 * the description every second while seconds remain. Once none remain it writes the text one last
 * time, so at 0 seconds the loop is skipped and the text is set once.
 */
using System.Collections;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ServerPlannedStopDialog : BaseDialog
    {
        [SerializeField] private Text _descriptionLabel;

        public override bool StopsTutor => true;

        private void Awake()
        {
            StartCoroutine(UpdateDescriptionRoutined());
        }

        private IEnumerator UpdateDescriptionRoutined()
        {
            while(Main.Instance.Session.ServerStop.GetPlannedStopServerLeftSeconds() > 0)
            {
                _descriptionLabel.text = Main.Instance.Session.ServerStop.GetStopDescription();
                yield return new WaitForSeconds(1);
            }

            _descriptionLabel.text = Main.Instance.Session.ServerStop.GetStopDescription();
        }
    }
}
