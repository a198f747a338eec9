/*
 * Promo code dialog with an entry state and a result state: Open shows the entry state with a
 * cleared label, and CheckAnswer switches to the result state, showing either the success or the
 * fail object.
 */
using UnityEngine;
using UnityEngine.UI;


public class PromocodeWindow : MonoBehaviour {

	public GameObject EnterStateGO;
	public Text EnterInputLabel;

	public GameObject ResultStateGO;
	public Image ResultSprite;
	public Text ResultLabel;
	public GameObject SuccessGO;
	public GameObject FailGO;

	private bool exit;

	public void SetEnterState()
	{
		ResultStateGO.SetActive (false);
		EnterStateGO.SetActive (true);

		EnterInputLabel.text = string.Empty;
	}

	public void SetResultState(bool success)
	{
		EnterStateGO.SetActive (false);
		ResultStateGO.SetActive (true);


	    SuccessGO.SetActive(success);
	    FailGO.SetActive(!success);
	}

	public void CheckAnswer()
	{
		// Exact, case-sensitive comparison of the typed text with one fixed string; any other
		// input shows the fail state.
		SetResultState (EnterInputLabel.text == "nueiotcunwiuiwubrgox");
	}

	public void Open()
	{
		Debug.Log ("PromocodeWindow@ metod: Open()");

		gameObject.GetComponent<WindowsAnimation> ().OpenWindow ();
		SetEnterState ();
	}

	public void Quit()
	{
		Debug.Log ("PromocodeWindow@ metod: Quit()");

		gameObject.GetComponent<WindowsAnimation> ().CloseWindow ();
	}

}
