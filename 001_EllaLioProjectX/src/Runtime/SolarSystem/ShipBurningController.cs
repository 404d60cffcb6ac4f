/*
 * Holds two inspector-filled lists of GameObjects, for burning dummies and burning prefabs, with
 * no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipBurningController : MonoBehaviour
    {
        public List<GameObject> m_shipBuriningDummyList;
        public List<GameObject> m_shipBurningPrefabList;
    }
}
