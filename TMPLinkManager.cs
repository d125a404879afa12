using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Utilities;

/// <summary>
/// Script to allow you to make URL links in TextMeshProUGUI
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class TMPLinkManager : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// TextMesh Pro UI element. Automatically populated by the inherit
    /// Awake.
    /// </summary>
    private TextMeshProUGUI pTextMeshPro;

    /// <summary>
    /// Canvas in which the text is rendered. Automatically populated by the
    /// inherit Awake.
    /// </summary>
    private Canvas pCanvas;

    /// <summary>
    /// Camera in which the Canvas is rendered. Automatically populated by
    /// the inherit Awake.
    /// </summary>
    private Camera pCamera;

    /// <summary>
    /// True if the mouse is over a hyperlink
    /// </summary>
    public bool isLinkHighlighted
    {
        get { return pCurrentLink != -1; }
    }

    /// <summary>
    /// Caches the various components this script manipulates
    /// </summary>
    protected virtual void Awake()
    {
        this.pTextMeshPro = this.GetComponent<TextMeshProUGUI>();
        this.pCanvas = this.GetComponentInParent<Canvas>();
        // An overlay canvas needs a null camera for TMP hit tests; other render modes use the
        // canvas's world camera.
        if (this.pCanvas.renderMode == RenderMode.ScreenSpaceOverlay)
            pCamera = null;
        else
            pCamera = this.pCanvas.worldCamera;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void LateUpdate()
    {
        // Text without a link tag skips hit testing entirely.
        if (!pTextMeshPro.text.Contains("<link="))
            return;

        // if we are over a link.
        int linkIndex = TMP_TextUtilities.IsIntersectingRectTransform(this.pTextMeshPro.rectTransform, Mouse.current.position.ReadValue(), this.pCamera)
            ? TMP_TextUtilities.FindIntersectingLink(this.pTextMeshPro, Mouse.current.position.ReadValue(), this.pCamera)
            : -1;

        // clear previous link selection if one existed.
        if ((this.pCurrentLink != -1) && (linkIndex != this.pCurrentLink))
            this.pCurrentLink = -1;

        // if valid new link, select it.
        if ((linkIndex != -1) && (linkIndex != this.pCurrentLink))
            this.pCurrentLink = linkIndex;
    }

    /// <summary>
    /// Handles a click on the text and follows the link under the pointer.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // The current mouse position is tested, not the position in eventData.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(this.pTextMeshPro, Mouse.current.position.ReadValue(), this.pCamera);

        if (linkIndex != -1)
        { // was a link clicked?
            TMP_LinkInfo linkInfo = this.pTextMeshPro.textInfo.linkInfo[linkIndex];

            string linkID = linkInfo.GetLinkID();

            // Ids that LinkClicked does not handle are opened as URLs.
            if (!LinkClicked(linkID))
                Application.OpenURL(linkID);
        }
    }

    /// <summary>
    /// Returns true when the id was handled here.
    /// </summary>
    public static bool LinkClicked(string linkID)
    {
        linkID = linkID.Trim();

        if (linkID.StartsWith("process_"))
        {
            // The 8-character "process_" prefix is dropped, '' becomes a double quote, and the
            // first space splits the program from its arguments. For example, process_open ''a b''
            // runs "open" with "\"a b\"".
            string arguments = linkID.Substring(8).Replace("''", "\"");
            string[] parts = arguments.Split(new char[] { ' ' }, 2);
            System.Diagnostics.Process.Start(parts[0], parts.Length > 1 ? parts[1] : "");

            return true;
        }
        
        // A Game name follows "changelog_"; a name that does not parse falls through to false.
        if (linkID.StartsWith("changelog_") && Enum.TryParse(linkID.Substring(10).Replace("''", "\""), out Game g))
        {
            Application.OpenURL(SideButton.GetCurrentLink(g, SideButton.TypeButton.Changelog));
            return true;
        }

        if (linkID.StartsWith("state") || linkID.StartsWith("klState"))
        {
            // Only "state" or "klState" ids that end in "_popup" show a dialog; the id itself is
            // passed as its text.
            if (linkID.EndsWith("_popup"))
            {
                PopupsManager.Dialog.Show(DialogPopup.Type.Info, linkID);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Attribute to track the last selected link
    /// </summary>
    private int pCurrentLink = -1;
}
