using I2.Loc;
using TMPro;
using UnityEngine;

public class LocalizeReplaceTags : MonoBehaviour
{
    public string[] Tags;

	// Use this for initialization
	void Start ()
	{
	    var textMesh = GetComponent<TextMeshProUGUI>();
	    var text = textMesh.text;
	    foreach (var tag in Tags)
	    {
	        // Replaces "[term]" placeholders once: tag "Label/ok" fills "[Label/ok]". Later
	        // language changes do not redo this.
	        text = text.Replace("["+tag+"]", ScriptLocalization.Get(tag));
	    }

	    textMesh.text = text;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
