/*
 * Acts as a background swatch: a click stores its colorCode in Base and in PlayerPrefs, then
 * paints the camera with this Image's color, which is read in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColor : MonoBehaviour {

    public int colorCode;
    public GameObject cam;
    Color32 thiscolor;

    void Start() {
        thiscolor = GetComponent<Image>().color;
    }

    private void OnMouseDown() {
        cam.GetComponent<Base>().colorCode = colorCode;
        PlayerPrefs.SetInt("colorCode", colorCode);
        PlayerPrefs.Save();
        cam.GetComponent<Camera>().backgroundColor = thiscolor;
    }
}
