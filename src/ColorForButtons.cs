/*
 * Tints this Image each frame with the button color that matches Base's colorCode on cam; a code
 * outside 0 to 3 leaves the tint unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorForButtons : MonoBehaviour {

    public GameObject cam;

    void Update() {
         if (cam.GetComponent<Base>().colorCode == 0) {
            color(255, 250, 152, 255);
        } else if (cam.GetComponent<Base>().colorCode == 1) {
            color(168, 245, 155, 255);
        } else if (cam.GetComponent<Base>().colorCode == 2) {
            color(149, 187, 230, 255);
        } else if (cam.GetComponent<Base>().colorCode == 3) {
            color(255, 163, 172, 255);
        }
    }

    void color(byte r, byte g, byte b, byte a) {
        GetComponent<Image>().color = new Color32(r, g, b, a);
    }
}
