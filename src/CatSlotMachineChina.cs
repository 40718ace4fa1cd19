using UnityEngine;

/// <summary>
/// The slot machine with the Chinese art, shown instead of CatSlotMachine when the language is ZH.
/// </summary>
public class CatSlotMachineChina : CatSlotMachine
{
}
