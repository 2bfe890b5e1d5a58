/*
 * Holds inspector settings for a capture file name, extension and starting counter.
 */
using UnityEngine;

public class TransparencyCaptureToFile : MonoBehaviour {
	public string filename = "capture";
	public string filenameend=".png";
	public int startcounter=1;
}
