/*
 * Lets the player rename the current selection through the on-screen keyboard. startTyping opens
 * the keyboard only while something is selected, and Update blinks a cursor, waits for the
 * keyboard to finish, then writes the name to the selected Plant or to the selector's first name
 * slot. The static typing flag is readable by other code while entry is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenameKeyBoard : MonoBehaviour {

	public Selector selector;
	public Plant selectedPlant;
	public Image typingBox;
	public Image cursor;
	public static bool typing{get; private set;}
	public string personalName = string.Empty;
	public string temp;
	public TouchScreenKeyboard keyboard;

	void Start()
	{
		typing = false;
		typingBox.gameObject.SetActive(false);
	}

	public void startTyping()
	{
		personalName = string.Empty;
		if(selector.selected)
		{
			typingBox.gameObject.SetActive(true);
			typing = true;
			GetComponent<Text>().text = string.Empty;
			keyboard = TouchScreenKeyboard.Open(string.Empty);
		}
	}

	void Update()
	{
		// The cursor shows on even whole seconds since level load, so it blinks once per second
		// until a name is set.
		if(typing && personalName.Length == 0 && Mathf.Floor(Time.timeSinceLevelLoad) % 2 == 0)
		{
			cursor.gameObject.SetActive(true);
		}
		else
		{
			cursor.gameObject.SetActive(false);
		}

		if(typing)
		{
			if(!selector.selected)
			{
				Debug.Log("un sel");
				selector.revertSelection();
			}

			if(keyboard.done)
			{
				typingBox.gameObject.SetActive(false);
				typing = false;

				// Only names of 1 to 20 characters are kept; otherwise the label falls back to the
				// name already stored on the selection.
				if(keyboard.text != string.Empty && keyboard.text.Length <= 20)
				{
					personalName = keyboard.text;

					if(selector.isSelectionPlant())
					{
						selector.currentSelection.GetComponent<Plant>().personalName = personalName;
					}
					else
					{
						// A selection that is not a plant takes its name from sNames[0].
						selector.sNames[0] = personalName;
					}

				}
				else
				{
					if(selector.isSelectionPlant())
					{
						personalName = selector.currentSelection.GetComponent<Plant>().personalName;
					}
				else
					{
						personalName = selector.sNames[0];
					}
				}


				GetComponent<Text>().text = personalName;
			}
		}
	}
}
