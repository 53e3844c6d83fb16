using UnityEngine;

/// <summary>
/// Receives GHQCommunication's ShowInstruction(id) messages and, while showInstruction is set, shows
/// that instruction: the child of instructions named by its id.
/// </summary>
public class instructionManager : MonoBehaviour {
	public static bool showInstruction = true;
	public Transform instructions;

	void ShowInstruction (string id) {
		if (!showInstruction)
			return;
		for (int i = 0; i < instructions.childCount; i++) {
			GameObject instruction = instructions.GetChild(i).gameObject;
			if (instruction.name == id)
				instruction.SetActive(true);
		}
	}
}
