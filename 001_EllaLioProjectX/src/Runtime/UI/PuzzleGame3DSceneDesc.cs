using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The tuning of the star-alignment puzzle scene, set on its prefab: the line shapes, the
    /// matching rates, the shadow projection, the snap animation and the move sound's volume
    /// curve. PuzzleGameBGUIController reads it.
    /// </summary>
    public class PuzzleGame3DSceneDesc : MonoBehaviour
    {
        // Width keys of the solar system, shadow, answer and cast lines.
        public List<float> m_soalrSystemLinePoints = new List<float>();
        public List<float> m_shadowLinePoints = new List<float>();
        public List<float> m_answerLinePoints = new List<float>();
        public List<float> m_castLinePoints = new List<float>();

        // The rate that completes the puzzle, and the window the random start rate falls in.
        public float m_completeMatchingRate;
        public float m_defultMatchingRateMin;
        public float m_defultMatchingRateMax;

        // The star field's radius, and the projection of the stars on the shadow plane.
        public float m_starRange;
        public float m_shadowScale = 1f;
        public Vector2 m_shadowOffset;

        // The snap to the answer on completion: lerp steps and frames a step.
        public int m_completeLerpCount;
        public int m_lerpFrame = 1;

        // Degrees a swipe pixel turns the star field about each axis; Z alone is used while the
        // axis is locked. 1 (chosen: the prefab sets the real rates) turns a degree a pixel.
        public float m_rotateParamX = 1f;
        public float m_rotateParamY = 1f;
        public float m_rotateParamZ = 1f;

        // The move sound: volume between the min and max rotation, and the pause after which a
        // still puzzle mutes it.
        public float m_rotateDegreesForMinVolume;
        public float m_rotateDegreesForMaxVolume;
        public float m_minVolume;
        public float m_maxVolume;
        public float m_muteMoveInterval;
    }
}
