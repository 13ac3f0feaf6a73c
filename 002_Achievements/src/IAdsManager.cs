/*
 * Registers itself and stores whether the banner should show. Game turns it off at start and on at
 * game over.
 */
using UnityEngine;

public class IAdsManager : MonoBehaviour
{
	private bool showBanner = false;

	private void Awake()
	{
		Dependencies.Set<IAdsManager> (this);
	}

	public void Show(bool show)
	{
		showBanner = show;
	}
}
