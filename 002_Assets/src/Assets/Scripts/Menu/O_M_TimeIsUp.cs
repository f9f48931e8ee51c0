/*
 * Plays the time-out sound and animation when U_M_TimeIsUp is called. Once the animation has
 * stopped while menuLevel is 97, it opens the time-is-up table once.
 */
using UnityEngine;

public class O_M_TimeIsUp : MonoBehaviour
{
    public static GameObject body;

    public static bool otherMenuInvite;
    public static float timeCr;

    void Update()
    {
        if(body.animation.isPlaying == false && otherMenuInvite == false && O_Menu.menuLevel == 97) {
            // Set first so later frames do not open the table again until U_M_TimeIsUp clears the
            // flag.
            otherMenuInvite = true;
            O_M_TimeIsUpTable.U_M_TimeIsUpTable();
            UMenu.MenuOb(null, O_Menu.M_TimeIsUpTable, "Down", 96);
        }
    }

    static public void U_M_TimeIsUp()
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.TimeOut);
        timeCr = Time.time;
        body.animation.Play();
        otherMenuInvite = false;
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        body = this.gameObject.transform.Find("M_TimeIsUp").gameObject;
        body.animation["idle"].speed = 0.3f;
    }
}
