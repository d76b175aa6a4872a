/*
 * Create data for a not enough gold window, carrying the missing gold amount as a long beside the
 * standard game window options.
 */
using UnityEngine;
using NLib;

public class UINotEnoughGoldWindowCreateData : UIGameWindowCreateData {
	public long notEnoughGold;
}
