/*
 * Measures elapsed game time from a timer's creation to its Get call, and counts open timers per
 * name and in total. Constructor and Get change the shared static counts under a lock on that
 * dictionary; DebugActives logs what is still open.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat
{
    public static bool isLog = true;
    private static Dictionary<string, int> sTimer = new Dictionary<string, int>();
    private static int tmCountAll = 0;
    private float tmStart = 0;
    private string tmName = "";

    private float Tm()
    {
        // Time.time is the game time at the start of the frame, so a timer started and read in the
        // same frame reports zero.
        return Time.time;
    }

    public Stat(string str)
    {
        lock (sTimer)
        {
            tmName = str;
            if (!sTimer.ContainsKey(tmName))
            {
                sTimer.Add(tmName, 1);
            }
            else
            {
                sTimer[tmName]++;
            }

            tmCountAll++;
            tmStart = Tm();
            if (isLog) Debug.Log("__ timer {" + tmName + "} init (" + sTimer[tmName] + "/" + tmCountAll + ")");
        }
    }

    public string Get()
    {
        int tmpint = 0;
        lock (sTimer)
        {
            if (tmName != null && tmName != "" && sTimer.ContainsKey(tmName))
            {
                sTimer[tmName]--;
                tmCountAll--;
                tmpint = sTimer[tmName];
                // Dropping names at zero means DebugActives lists only names with open timers.
                if (sTimer[tmName] == 0)
                {
                    sTimer.Remove(tmName);
                }
            }
            else  
            {
                return "__ ##### ERROR - TIMER NOT FOUND! ##### __";
            }
        }
        // Elapsed time is worked out after the lock is released, since it reads only this
        // instance's start.
        float tmWork = Tm() - tmStart;
        return "__ timer {" + tmName + "} stop (" + tmpint + "/" + tmCountAll + ") time [" + tmWork + "]";
    }

	public static void DebugActives()
	{
        lock (sTimer)
        {
            if (isLog) Debug.Log("__ ##### list of active timer: #####");
            foreach (string key in sTimer.Keys)
            {
                if (isLog) Debug.Log("__ timer {" + key + "} waiting (" + sTimer[key] + "/" + tmCountAll + ")");
            }
        }
	}
}
