/*
 * A panel with only the behaviour it inherits from BasePanel.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillPanel : BasePanel
{
}
