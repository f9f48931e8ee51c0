/*
 * Plays the victory sound and the body animation when U_M_Congratulations is called. Once the
 * animation stops and menuLevel is 99, Update opens the congratulations table. otherMenuInvite
 * makes sure this happens only once per call to U_M_Congratulations.
 */
using UnityEngine;

public class O_M_Congratulations : MonoBehaviour
{
    public static GameObject body;
    public static bool otherMenuInvite;
    public static float timeCr;

    private void Update ()
	{
        if (!body.animation.isPlaying && !otherMenuInvite)
        {
            if (O_Menu.menuLevel == 99)
            {
                otherMenuInvite = true;
                O_M_CongratulationsTable.U_M_CongratulationsTable();

                UMenu.MenuOb(null, O_Menu.M_CongratulationsTable, "Down", 98);
            }
        }
    }

    public static void U_M_Congratulations()
    {
        O_Audio.soundSource.PlayOneShot(O_Audio.victory);
        timeCr = Time.time;
        body.animation.Play();
        otherMenuInvite = false;
    }

    private void Start() 
    {
        transform.localPosition = new Vector3(0, 0, 0);
        body = gameObject.transform.Find("M_Congratulations").gameObject;
        // The idle clip runs at 0.3 times its normal speed.
        body.animation["idle"].speed = 0.3f; 
    }
}
