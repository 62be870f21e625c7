/*
 * Serializable save record pairing an attachment id with its level.
 */
using System;

[Serializable]
public class AttachmentSave
{
	public string id;

	public int level;
}
