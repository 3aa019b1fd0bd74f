/*
 * Subclasses the Dialogue System's ConversationControl without adding or changing any behaviour.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class ConversationControl : PixelCrushers.DialogueSystem.ConversationControl
{
}
