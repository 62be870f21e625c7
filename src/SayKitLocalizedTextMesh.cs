/*
 * Shows a localized string on the sibling TextMesh and sets its font size per language. Awake
 * caches the TextMesh and calls Localize, and OnEnable calls it again each time the object is
 * enabled. Localize chooses a size from sizeChangers, then writes the string SayKit.Get returns
 * for stringCode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class SayKitLocalizedTextMesh : MonoBehaviour
{
    [Serializable]
    private struct SizeChanger
    {
        public SystemLanguage lan;
        public int size;
    }

    [SerializeField]
    private string stringCode;
    [SerializeField]
    private List<SizeChanger> sizeChangers;

    private TextMesh text;

    private void Awake()
    {
        this.text = this.GetComponent<TextMesh>();
        this.text.font.material.hideFlags = HideFlags.None;

        this.Localize();
    }

    /// <summary>
    /// Size lookup: first entry whose lan equals SayKit.language, else first English entry, else
    /// fontSize stays as it is; e.g. entries [English 40, German 30] give 30 for German and 40 for
    /// French.
    /// </summary>
    private void Localize()
    {
        var index = -1;

        for (var i = 0; i < this.sizeChangers.Count; i++)
        {
            if (this.sizeChangers[i].lan == SayKit.language)
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            this.text.fontSize = this.sizeChangers[index].size;
        }
        else
        {
            for (var i = 0; i < this.sizeChangers.Count; i++)
            {
                if (this.sizeChangers[i].lan == SystemLanguage.English)
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                this.text.fontSize = this.sizeChangers[index].size;
            }
        }

        this.text.text = SayKit.Get(this.stringCode);
    }

    /// <summary>
    /// Bypasses the lookup, so the next OnEnable replaces this text with the localized string.
    /// </summary>
    public void SetText(string textString)
    {
        this.GetComponent<TextMesh>().text = textString;
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        this.Localize();
    }
}
