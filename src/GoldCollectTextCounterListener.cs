/*
 * Adds nothing to TextCounterListener; its own type name gives it a separate counter group in
 * TextCounterManager.
 */
using UnityEngine;
using NLib;

public class GoldCollectTextCounterListener : TextCounterListener
{

}
