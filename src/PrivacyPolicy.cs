/*
 * The privacy policy banner, on the object it shows. It stays up until the player closes it, and
 * the closing is saved, so it doesn't come back on later starts. FormationButton ignores taps
 * while it is up.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
	public static PrivacyPolicy Instance;

	private const string POLICY_CLOSED = "PRIVACY_POLICY_CLOSED";

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(IsPolicyActive());
	}

	public bool IsPolicyActive()
	{
		return !PlayerPrefsX.GetBool(POLICY_CLOSED, false);
	}

	public void ClosePolicyBannerGUI()
	{
		PlayerPrefsX.SetBool(POLICY_CLOSED, true);
		gameObject.SetActive(false);
	}
}
