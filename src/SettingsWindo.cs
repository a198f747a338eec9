/*
 * Settings dialog whose button flips the shared sound flag on SoundsController, mutes or unmutes
 * LevelAudio to match, and swaps the icon between SoundOn and SoundOff.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindo : MonoBehaviour {

	public Image SoundSprite;
	public Sprite SoundOn;
	public Sprite SoundOff;

	public void SetInfo()
	{
		SetSoundSprite();
	}

	void Start()
	{
		SetSoundSprite ();
	}

	/// <summary>
	/// Changes the flag and the audio state together, then redraws the icon from the new flag.
	/// </summary>
	public void OnClickChangeSound()
	{
		if (SoundsController.Instance.SoundIsOn) {
			SoundsController.Instance.SoundIsOn = false;
			LevelAudio.Instance.Mute ();
		} else {
			SoundsController.Instance.SoundIsOn = true;
			LevelAudio.Instance.UnMute ();
		}
		SetSoundSprite ();
	}
	public void Close()
	{
		gameObject.GetComponent<WindowsAnimation> ().CloseWindow ();
	}

	public void Open()
	{
		gameObject.GetComponent<WindowsAnimation> ().OpenWindow ();
	}

	private void SetSoundSprite()
	{
		if (SoundsController.Instance.SoundIsOn) {
			SoundSprite.sprite = SoundOn;
		} else {
			SoundSprite.sprite = SoundOff;
		}

	}

}
