/*
 * Static helpers for the menu: sliding transitions between menu screens, hiding parts of a copy to
 * match its source, wiring up buttons, and tinting or scaling buttons for their state and for
 * cursor hover. MenuOb makes visual copies of the outgoing and incoming screens under the shared
 * O_Menu.menu object and hands each copy to O_MenuObClones together with a direction. The button
 * helpers use Utilites.EntityColor for vertex tinting and compare against
 * O_Cursor.globalPicketObject to tell which button is under the cursor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UMenu : MonoBehaviour {
    /// <summary>
    /// The outgoing copy starts at the menu's origin and the original is deactivated, so only the
    /// copy is seen. The incoming copy starts one screen away, on the side named by direction. The
    /// toMenu object itself is not activated here.
    /// </summary>
    public static void MenuOb(GameObject fromMenu, GameObject toMenu, string direction, int menuLevel)
    {
        O_Menu.menu.SendMessage("MenuLevel", menuLevel);
        O_Audio.soundSource.PlayOneShot(O_Audio.menu_go);
        GameObject menu = O_Menu.menu;
        if (fromMenu != null)
        {
            O_Menu.findMenuObClones2Var = true;
            GameObject outgoing = (GameObject) UnityEngine.Object.Instantiate(fromMenu);
            // The copy loses the component named after its source object, so only O_MenuObClones
            // drives it; a source named Main, for example, loses O_Main.
            UnityEngine.Object.Destroy(outgoing.GetComponent("O_" + fromMenu.name));
            outgoing.AddComponent("O_MenuObClones");
            outgoing.SendMessage("WhatDirection", direction);
            outgoing.transform.parent = menu.transform;
            outgoing.transform.localPosition = new Vector3(0f, 0f, 0f);
            fromMenu.SetActiveRecursively(false);
        }
        if (toMenu != null)
        {
            O_Menu.findMenuObClonesVar = true;
            GameObject incoming = (GameObject) UnityEngine.Object.Instantiate(toMenu);
            UnityEngine.Object.Destroy(incoming.GetComponent("O_" + toMenu.name));
            incoming.AddComponent("O_MenuObClones");
            incoming.SendMessage("WhatDirection", direction);
            incoming.transform.parent = menu.transform;
            // The offsets are one screen width (11) or one screen height (7.25) in the menu's
            // local space. A direction other than these four leaves the copy where reparenting put
            // it, because parenting keeps its world position.
            switch (direction)
            {
                case "Left":
                    incoming.transform.localPosition = new Vector3(-11f, 0f, 0f);
                    break;

                case "Right":
                    incoming.transform.localPosition = new Vector3(11f, 0f, 0f);
                    break;

                case "Up":
                    incoming.transform.localPosition = new Vector3(0f, -7.25f, 0f);
                    break;

                case "Down":
                    incoming.transform.localPosition = new Vector3(0f, 7.25f, 0f);
                    break;
            }
        }
    }

    /// <summary>
    /// Destroys each direct child of newObj whose name matches an inactive direct child of obj, so
    /// the copy does not show parts that are hidden on its source. Matching is by name only, so
    /// every child with that name is removed; Destroy takes effect at the end of the frame.
    /// </summary>
    public static void HideUnactiveChildren(GameObject obj, GameObject newObj)
    {
        GameObject child;
        List<string> hiddenNames = new List<string>();
        foreach (Transform childTr in obj.transform)
        {
            child = childTr.gameObject;
            if (!child.active)
            {
                hiddenNames.Add(child.name);
            }
        }
        foreach (Transform newChildTr in newObj.transform)
        {
            child = newChildTr.gameObject;
            if (hiddenNames.Contains(child.name))
            {
                UnityEngine.Object.Destroy(child);
            }
        }
    }

    /// <summary>
    /// Finds the child at childName + bName, gives it a BoxCollider and tints it red. The two
    /// strings are joined with nothing between them, and a missing child makes .gameObject throw a
    /// NullReferenceException.
    /// </summary>
    public static GameObject SetCheatsButton(GameObject parent, string childName, string bName)
    {
        GameObject button = parent.transform.Find(childName + bName).gameObject;
        button.AddComponent("BoxCollider");
        Utilites.EntityColor(button, 1f, 0f, 0f, 1f);
        return button;
    }

    /// <summary>
    /// Does the same lookup and adds the same collider as SetCheatsButton, without the red tint.
    /// </summary>
    public static GameObject SetButton(GameObject parent, string childName, string bName)
    {
        GameObject button = parent.transform.Find(childName + bName).gameObject;
        button.AddComponent("BoxCollider");
        return button;
    }

    /// <summary>
    /// Scale is reset to 1 first, so repeated calls never compound. tip -1 gives grey, 1 white and
    /// 10 red, each squeezed to 0.6 width. tip 2 keeps full width and the current color. Any other
    /// value gives white at full width.
    /// </summary>
    public static void ButtonLight(GameObject button, int tip)
    {
        Transform buttonTr = button.transform;
        buttonTr.localScale = new Vector3(1f, 1f, 1f);
        switch (tip)
        {
            case -1:
                Utilites.EntityColor(button, 0.5f, 0.5f, 0.5f, 1f);
                buttonTr.localScale = new Vector3(0.6f, 1f, 1f);
                break;

            case 1:
                buttonTr.localScale = new Vector3(0.6f, 1f, 1f);
                Utilites.EntityColor(button, 1f, 1f, 1f, 1f);
                break;

            case 2:
                break;

            case 10:
                buttonTr.localScale = new Vector3(0.6f, 1f, 1f);
                Utilites.EntityColor(button, 1f, 0f, 0f, 1f);
                break;

            default:
                Utilites.EntityColor(button, 1f, 1f, 1f, 1f);
                break;
        }
        // The button under the cursor is enlarged a little: tip -1 gets no change, 1 grows to 0.61
        // by 1.06, and 10 grows to 0.618 by 1.08 with a lighter red. tip 2 or any other value gets
        // a uniform 1.03.
        if (O_Cursor.globalPicketObject == button)
        {
            switch (tip)
            {
                case -1:
                    return;

                case 1:
                    buttonTr.localScale = new Vector3(0.61f, 1.06f, 1.03f);
                    return;

                case 10:
                    buttonTr.localScale = new Vector3(0.618f, 1.08f, 1.03f);
                    Utilites.EntityColor(button, 1f, 0.1f, 0.1f, 1f);
                    return;
            }
            buttonTr.localScale = new Vector3(1.03f, 1.03f, 1.03f);
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
