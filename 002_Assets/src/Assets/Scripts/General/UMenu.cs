using System;
using System.Collections.Generic;
using UnityEngine;

public class UMenu : MonoBehaviour {
    public static void MenuOb(GameObject obj1, GameObject obj2, string direction, int mL)
    {
        O_Menu.menu.SendMessage("MenuLevel", mL);
        O_Audio.soundSource.PlayOneShot(O_Audio.menu_go);
        string dir = direction;
        GameObject menu = O_Menu.menu;
        if (obj1 != null)
        {
            O_Menu.findMenuObClones2Var = true;
            GameObject target = (GameObject) UnityEngine.Object.Instantiate(obj1);
            UnityEngine.Object.Destroy(target.GetComponent("O_" + obj1.name));
            target.AddComponent("O_MenuObClones");
            target.SendMessage("WhatDirection", dir);
            target.transform.parent = menu.transform;
            target.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj1.SetActiveRecursively(false);
        }
        if (obj2 != null)
        {
            O_Menu.findMenuObClonesVar = true;
            GameObject clone = (GameObject) UnityEngine.Object.Instantiate(obj2);
            UnityEngine.Object.Destroy(clone.GetComponent("O_" + obj2.name));
            clone.AddComponent("O_MenuObClones");
            clone.SendMessage("WhatDirection", dir);
            clone.transform.parent = menu.transform;
            switch (direction)
            {
                case "Left":
                    clone.transform.localPosition = new Vector3(-11f, 0f, 0f);
                    break;

                case "Right":
                    clone.transform.localPosition = new Vector3(11f, 0f, 0f);
                    break;

                case "Up":
                    clone.transform.localPosition = new Vector3(0f, -7.25f, 0f);
                    break;

                case "Down":
                    clone.transform.localPosition = new Vector3(0f, 7.25f, 0f);
                    break;
            }
        }
    }

    public static void HideUnactiveChildren(GameObject obj, GameObject newObj)
    {
        GameObject child;
        List<string> hiddenNames = new List<string>();
        foreach (Transform transform in obj.transform)
        {
            child = transform.gameObject;
            if (!child.active)
            {
                hiddenNames.Add(child.name);
            }
        }
        foreach (Transform transform2 in newObj.transform)
        {
            child = transform2.gameObject;
            if (hiddenNames.Contains(child.name))
            {
                UnityEngine.Object.Destroy(child);
            }
        }
    }

    public static GameObject SetCheatsButton(GameObject parent, string childName, string bName)
    {
        GameObject button = parent.transform.Find(childName + bName).gameObject;
        button.AddComponent("BoxCollider");
        Utilites.EntityColor(button, 1f, 0f, 0f, 1f);
        return button;
    }

    public static GameObject SetButton(GameObject parent, string childName, string bName)
    {
        GameObject button = parent.transform.Find(childName + bName).gameObject;
        button.AddComponent("BoxCollider");
        return button;
    }

    public static void ButtonLight(GameObject button, int tip)
    {
        Transform transform = button.transform;
        transform.localScale = new Vector3(1f, 1f, 1f);
        switch (tip)
        {
            case -1:
                Utilites.EntityColor(button, 0.5f, 0.5f, 0.5f, 1f);
                transform.localScale = new Vector3(0.6f, 1f, 1f);
                break;

            case 1:
                transform.localScale = new Vector3(0.6f, 1f, 1f);
                Utilites.EntityColor(button, 1f, 1f, 1f, 1f);
                break;

            case 2:
                break;

            case 10:
                transform.localScale = new Vector3(0.6f, 1f, 1f);
                Utilites.EntityColor(button, 1f, 0f, 0f, 1f);
                break;

            default:
                Utilites.EntityColor(button, 1f, 1f, 1f, 1f);
                break;
        }
        if (O_Cursor.globalPicketObject == button)
        {
            switch (tip)
            {
                case -1:
                    return;

                case 1:
                    transform.localScale = new Vector3(0.61f, 1.06f, 1.03f);
                    return;

                case 10:
                    transform.localScale = new Vector3(0.618f, 1.08f, 1.03f);
                    Utilites.EntityColor(button, 1f, 0.1f, 0.1f, 1f);
                    return;
            }
            transform.localScale = new Vector3(1.03f, 1.03f, 1.03f);
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
