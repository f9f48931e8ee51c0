/*
 * Waits for a left mouse press anywhere, then passes control to O_M_LevelResult.GoNext, naming
 * this menu as the one being left. On iPhone the prompt says tap instead of click.
 */
using UnityEngine;

public class O_M_Relax : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) {
            O_M_LevelResult.GoNext(O_Menu.M_Relax);
        }
    }

    void AllText()
    {
        switch(Application.platform) {
            case RuntimePlatform.IPhonePlayer: Utilites.SetText("textClickAnywhere", this.gameObject, "textTapAnywhere"); break;

            default: Utilites.SetText("textClickAnywhere", this.gameObject, "textClickAnywhere"); break;
        }
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        AllText();
    }
}
