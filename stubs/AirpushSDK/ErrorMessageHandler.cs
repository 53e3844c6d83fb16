// Stand-in for the VR ad kit's ErrorMessageHandler (not the kit): shows an error text.
using UnityEngine;
using UnityEngine.UI;

namespace AirpushSDK {
	public class ErrorMessageHandler : MonoBehaviour {
		public Text messageText;

		public void SetErrorMessage (string message) {
			messageText.text = message;
			messageText.gameObject.SetActive(true);
		}
	}
}
