/*
 * Holds the color name a switcher must not give: CreateObject sets it, and disabling resets it to
 * "None".
 */
using UnityEngine;

public class SwitchColor : MonoBehaviour {
    public string ColorExclude
    {
        get
        {
            return this.colorExclude;
        }
    }
    private string colorExclude;
	public void CreateObject(string Colors){
		this.colorExclude = Colors;
	}
	void OnDisable(){
		this.colorExclude = "None";
	}
}
