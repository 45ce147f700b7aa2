/*
 * Lists the possible PVE game outcomes; None is 0, so an unset result reads as None.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UI;
using UnityEngine;
using UnityUtility;

namespace Controllers
{
    public enum PVEGameResult
    {
        None,
        Win,
        Draw,
        Defeat,
    }
}
