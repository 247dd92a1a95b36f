// Stand-in for the Facebook SDK example menu: draws nothing; Button answers a press the host made; HandleResult keeps the answer.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        private static readonly List<string> pressed = new List<string>();

        public string LastResponse { get; protected set; }

        // Not in the SDK: the host or a test presses the button with this label; the next GUI pass sees it once.
        public static void Press(string label)
        {
            pressed.Add(label);
        }

        protected abstract void GetGui();

        // The engine stand-in has no GUI pass, so the menu's GUI runs once each frame.
        protected void Update()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            return pressed.Remove(label);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                LastResponse = "Null Response\n";
                return;
            }
            if (!string.IsNullOrEmpty(result.Error))
            {
                LastResponse = "Error Response:\n" + result.Error;
            }
            else if (result.Cancelled)
            {
                LastResponse = "Cancelled Response:\n" + result.RawResult;
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                LastResponse = "Success Response:\n" + result.RawResult;
            }
            else
            {
                LastResponse = "Empty Response\n";
            }
            Debug.Log(LastResponse);
        }
    }
}
