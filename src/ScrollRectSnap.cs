using System.Globalization;
using UnityEngine;

/// <summary>
/// The language picker. At start it announces the machine's region (two letters, from the system's
/// current culture), so that a first launch picks its default language.
/// </summary>
public class ScrollRectSnap : MonoBehaviour {

	public delegate void localHandler(string region);
	public static event localHandler myLocale;

	void Start () {
		if (myLocale != null)
			myLocale(RegionInfo.CurrentRegion.TwoLetterISORegionName);
	}
}
