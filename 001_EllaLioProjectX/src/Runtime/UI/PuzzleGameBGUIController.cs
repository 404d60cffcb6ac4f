/*
 * Runs a star-matching puzzle in Unity. The solar systems of one star group become points in a
 * randomly rotated 3D cluster, and the player turns it until its flat projection on a plane
 * matches a hidden answer layout. Init lays out the points, links and answer from config data,
 * then picks a start rotation. Callers turn the cluster through RotateSolarsystem, read
 * GetMatchingRate and drive the move sound, and each turn rebuilds the projected points and lines.
 * CompletePuzzleGame starts a frame-counted slerp back to identity in Update, which ends with
 * completion animations and EventOnMatcingEnd. Every pool of points, lines and animators is
 * indexed by PuzzleGameObj, and child i of every point pool matches solar system i.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{

    /// <summary>
    /// Needs OnBindFiledsCompleted to have run before Init, because that step seeds each pool with
    /// its template object as element 0.
    /// </summary>
    public class PuzzleGameBGUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with the gesture's screen-space delta x and y, and only when the delta is
        /// nonzero; listeners turn it into a rotation.
        /// </summary>
        public event Action<float, float> EventOnTransformGestureSlipping;

        /// <summary>
        /// Raised after the completion slerp has finished and SetCompleteState has set the final
        /// animator states.
        /// </summary>
        public event Action EventOnMatcingEnd;

        /// <summary>
        /// Line templates in PuzzleGameObj order (SolarSystem, Shadow, Answer, CastLine), so
        /// (int)objType selects the template for that pool. It is built on first access.
        /// </summary>
        private GameObject[] LineInstantiateObjs
        {
            get
            {
                if (this.m_lineInstantiateObjs == null)
                {
                    this.m_lineInstantiateObjs = new GameObject[]
                    {
                        this.m_solarsystemLinkLine,
                        this.m_shadowLinkLine,
                        this.m_answerLinkLine,
                        this.m_castLine
                    };
                }
                return this.m_lineInstantiateObjs;
            }
        }

        /// <summary>
        /// Only three entries, because cast lines have no point pool; index 3 is out of range here.
        /// </summary>
        private GameObject[] PointInstantiateObjs
        {
            get
            {
                if (this.m_pointInstantiateObjs == null)
                {
                    this.m_pointInstantiateObjs = new GameObject[]
                    {
                        this.m_solarSystemPoint,
                        this.m_shadowPoint,
                        this.m_answerPoint
                    };
                }
                return this.m_pointInstantiateObjs;
            }
        }

        /// <summary>
        /// Parents for new line instances, in the same PuzzleGameObj order as LineInstantiateObjs.
        /// </summary>
        private Transform[] LineRoots
        {
            get
            {
                if (this.m_lineRoots == null)
                {
                    this.m_lineRoots = new Transform[]
                    {
                        this.m_solarsystemLinkLineRoot,
                        this.m_shadowLinkLineRoot,
                        this.m_answerLinkLineRoot,
                        this.m_castLineRoot
                    };
                }
                return this.m_lineRoots;
            }
        }

        /// <summary>
        /// Point parents by PuzzleGameObj index; GetChild(i) on each of them is solar system i.
        /// </summary>
        private Transform[] PointRoots
        {
            get
            {
                if (this.m_pointRoots == null)
                {
                    this.m_pointRoots = new Transform[]
                    {
                        this.m_solarsystemPointRoot,
                        this.m_shadowPointRoot,
                        this.m_answerPointRoot
                    };
                }
                return this.m_pointRoots;
            }
        }

        /// <summary>
        /// One animator list per point pool. Entry i belongs to child i of the matching PointRoots
        /// entry, because instances are appended and parented in the same order.
        /// </summary>
        private List<Animator>[] PointAnimates
        {
            get
            {
                if (this.m_pointAnimates == null)
                {
                    this.m_pointAnimates = new List<Animator>[]
                    {
                        new List<Animator>(),
                        new List<Animator>(),
                        new List<Animator>()
                    };
                }
                return this.m_pointAnimates;
            }
        }

        /// <summary>
        /// Four lists, one per line pool. Index 3 holds cast lines, one per solar system, and the
        /// others hold one line per link.
        /// </summary>
        private List<Animator>[] LineAnimates
        {
            get
            {
                if (this.m_lineAnimates == null)
                {
                    this.m_lineAnimates = new List<Animator>[]
                    {
                        new List<Animator>(),
                        new List<Animator>(),
                        new List<Animator>(),
                        new List<Animator>()
                    };
                }
                return this.m_lineAnimates;
            }
        }

        /// <summary>
        /// LineRenderers that run in parallel with LineAnimates; each pair comes from the same
        /// instantiated object.
        /// </summary>
        private List<LineRenderer>[] Lines
        {
            get
            {
                if (this.m_lines == null)
                {
                    this.m_lines = new List<LineRenderer>[]
                    {
                        new List<LineRenderer>(),
                        new List<LineRenderer>(),
                        new List<LineRenderer>(),
                        new List<LineRenderer>()
                    };
                }
                return this.m_lines;
            }
        }

        /// <summary>
        /// Fractions along each line type, taken from the scene description; reading it before
        /// m_puzzleGameDesc is bound would fail.
        /// </summary>
        private List<float>[] LinePointLists
        {
            get
            {
                if (this.m_linePointLists == null)
                {
                    this.m_linePointLists = new List<float>[]
                    {
                        this.m_puzzleGameDesc.m_soalrSystemLinePoints,
                        this.m_puzzleGameDesc.m_shadowLinePoints,
                        this.m_puzzleGameDesc.m_answerLinePoints,
                        this.m_puzzleGameDesc.m_castLinePoints
                    };
                }
                return this.m_linePointLists;
            }
        }

        /// <summary>
        /// Registers the fullscreen layer so the manipulation gesture gets touches while the object
        /// is enabled.
        /// </summary>
        private void OnEnable()
        {
            TouchManager.Instance.AddLayer(this.m_fullscreenLayer, 1, true);
        }

        private void OnDisable()
        {
            // The null check lets disabling go ahead when no TouchManager instance exists any
            // more.
            if (TouchManager.Instance != null)
            {
                TouchManager.Instance.RemoveLayer(this.m_fullscreenLayer);
            }
        }

        /// <summary>
        /// Runs the completion slerp while m_needLerp is set; otherwise it mutes the move sound
        /// once its deadline has passed.
        /// </summary>
        private void Update()
        {
            if (this.m_needLerp)
            {
                // The slerp lasts completeLerpCount * lerpFrame frames and turns the sphere only
                // on every lerpFrame-th frame. With 10 and 3 the total is 30, and rotation steps
                // at counts 0, 3, …, 30. The step at 30 uses t = 31/30, which Slerp clamps to 1,
                // and the next frame (count 31 > 30) ends the lerp.
                if (this.m_lerpCount > this.m_puzzleGameDesc.m_completeLerpCount * this.m_puzzleGameDesc.m_lerpFrame)
                {
                    // Resetting here keeps a later CompletePuzzleGame from reusing the old count.
                    this.m_needLerp = false;
                    this.m_lerpCount = 0;
                    this.SetCompleteState();
                    if (this.EventOnMatcingEnd != null)
                    {
                        this.EventOnMatcingEnd();
                        return;
                    }
                }
                else if (this.m_lerpCount % this.m_puzzleGameDesc.m_lerpFrame == 0)
                {
                    // Incrementing before computing t means the first step already moves by
                    // 1/total. The start is always the rotation captured in m_rotation, not the
                    // current rotation, so each step is absolute.
                    this.m_lerpCount++;
                    this.m_solarsystemRoot.rotation = Quaternion.Slerp(Quaternion.Euler(this.m_rotation), Quaternion.Euler(Vector3.zero), m_lerpCount / (float)(this.m_puzzleGameDesc.m_completeLerpCount * this.m_puzzleGameDesc.m_lerpFrame));
                    // The shadow and cast lines follow the sphere on every rotated frame.
                    this.UpdateShadow();
                    return;
                }
                else
                {
                    this.m_lerpCount++;
                    return;
                }
            }
            else if (this.m_nextMuteMoveTime < DateTime.Now)
            {
                // The sound is only made silent through the parameter, not stopped. Setting
                // MaxValue makes this fire once per SetMoveVoice deadline.
                this.SetVolume(0f);
                this.m_nextMuteMoveTime = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Does the one-time setup once binding is done, before any Init call.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            base.gameObject.SetActive(true);
            // The world position of the star point root becomes the centre for the layout: x is
            // the depth axis, and y and z are the plane axes in InitSolarsystemPos.
            this.m_centerPos = this.m_solarsystemPointRoot.position;
            this.m_rotation = Vector3.zero;
            this.m_tansGesture.Transformed += this.ManipulationTransformedHandler;
            // Puts each template object into its pool as element 0, so the first instance in the
            // scene is reused rather than duplicated. Cast lines (i == 3) have no point template.
            for (int i = 0; i < 4; i++)
            {
                if (i != 3)
                {
                    // This first use of PointAnimates and LineAnimates also builds the backing
                    // arrays that SetCastLinePos reads directly.
                    this.PointAnimates[i].Add(this.PointInstantiateObjs[i].GetComponent<Animator>());
                }
                this.LineAnimates[i].Add(this.LineInstantiateObjs[i].GetComponent<Animator>());
                this.Lines[i].Add(this.LineInstantiateObjs[i].GetComponent<LineRenderer>());
            }
            TouchManager.Instance.AddLayer(this.m_fullscreenLayer, 1, true);
        }

        /// <summary>
        /// The order matters. Ids and positions must exist before links (links store indices into
        /// the id list), and points before lines, which read point positions. Answer points are
        /// placed from the flat layout and hidden, the shadow is projected from the rotated
        /// cluster, and SetHintState then reveals the target system.
        /// </summary>
        public void Init(int solarSystemId)
        {
            // Clears the per-puzzle lists and resets the sphere rotation. Pools are kept, so
            // objects from a previous puzzle are reused or hidden.
            this.ClearData();
            // Must be set before InitSolarsystemPos, which compares each id with it to pick the
            // first hinted system.
            this.m_solarSystemId = solarSystemId;
            GDBStargroupInfo ownerStargroupBySolarSystemId = ConfigDataHelper.GDBDataLoader.GetOwnerStargroupBySolarSystemId(solarSystemId);
            GDBStarfieldsInfo ownerStarfieldBySolarSystemId = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            this.InitSolarsystemPos(ownerStargroupBySolarSystemId);
            this.InitSolarsystemLink(ownerStarfieldBySolarSystemId, ownerStargroupBySolarSystemId);
            this.InitSolarsystemRotation();
            this.SetPoint(PuzzleGameBGUIController.PuzzleGameObj.Answer, null);
            this.SetLines(PuzzleGameBGUIController.PuzzleGameObj.Answer);
            this.UpdateShadow();
            this.SetHintState();
        }

        /// <summary>
        /// Scores the sphere's current Euler angles; identity gives 1.
        /// </summary>
        public float GetMatchingRate()
        {
            return this.GetMatchingRate(this.m_solarsystemRoot.rotation.eulerAngles);
        }

        public float GetCompleteMatchingRate()
        {
            return this.m_puzzleGameDesc.m_completeMatchingRate;
        }

        /// <summary>
        /// Turns the sphere in world space by the given Euler angles. Link lines on the sphere use
        /// local space and turn with it, so only the shadow needs rebuilding.
        /// </summary>
        public void RotateSolarsystem(Vector3 rotate)
        {
            this.m_solarsystemRoot.Rotate(rotate, Space.World);
            this.UpdateShadow();
        }

        /// <summary>
        /// Reveals addHintCount more randomly chosen systems. If more are asked for than remain
        /// unhinted, nothing is revealed at all.
        /// </summary>
        public void SetHintSolarSystem(int addHintCount)
        {
            if (addHintCount > this.m_solarSystemNotHintIndexList.Count)
            {
                return;
            }
            for (int i = 0; i < addHintCount; i++)
            {
                // Draws from the unhinted index list, so no system is hinted twice. Remove by
                // value is enough because each index appears once.
                int index = this.m_random.Next(this.m_solarSystemNotHintIndexList.Count);
                int solarSystemIndex = this.m_solarSystemNotHintIndexList[index];
                this.m_solarSystemHintStateList[solarSystemIndex] = true;
                this.m_solarSystemNotHintIndexList.Remove(solarSystemIndex);
                // Queued so that SetHintState plays the hint animation only for the newly revealed
                // systems.
                this.m_solarSystemHintAddIndexList.Add(solarSystemIndex);
            }
            this.SetHintState();
        }

        /// <summary>
        /// Captures the current rotation as the slerp start and silences the move sound. Update
        /// does the rest frame by frame.
        /// </summary>
        public void CompletePuzzleGame()
        {
            this.m_needLerp = true;
            // While m_needLerp is true, Update skips its mute branch.
            this.m_rotation = this.m_solarsystemRoot.rotation.eulerAngles;
            this.SetVolume(0f);
        }

        public Vector3 GetTargetSolarSystemPos()
        {
            // Finds the answer point for the target system by its index in the id list, relying on
            // child order matching that list.
            return this.m_answerPointRoot.GetChild(this.m_solarSystemIdList.IndexOf(this.m_solarSystemId)).position;
        }

        /// <summary>
        /// Returns the point on the answer plane that a layout coordinate of (0,0) maps to: the
        /// answer root's x plus the shadow offset in y and z, as in SetPoint.
        /// </summary>
        public Vector3 GetCenterPos()
        {
            Vector3 position = this.PointRoots[2].position;
            return new Vector3(position.x, this.m_puzzleGameDesc.m_shadowOffset.x, this.m_puzzleGameDesc.m_shadowOffset.y);
        }

        /// <summary>
        /// Starts the looping move sound on its first call after StopMoveSound. It maps the
        /// rotation amount to a volume and pushes back the time at which Update will mute it.
        /// </summary>
        public void SetMoveVoice(float rotateDegree)
        {
            if (!this.m_isMoveSoundPlayed)
            {
                this.m_criAudioSourceHelperImpl.Play();
                this.m_isMoveSoundPlayed = true;
            }
            if (rotateDegree >= this.m_puzzleGameDesc.m_rotateDegreesForMaxVolume)
            {
                this.SetVolume(this.m_puzzleGameDesc.m_maxVolume);
            }
            else if (rotateDegree <= this.m_puzzleGameDesc.m_rotateDegreesForMinVolume)
            {
                this.SetVolume(this.m_puzzleGameDesc.m_minVolume);
            }
            else
            {
                // Linear between the two thresholds. With degrees 10–50 and volume 0.2–1, a
                // rotateDegree of 30 gives (20/40)*0.8+0.2 = 0.6.
                this.SetVolume((rotateDegree - this.m_puzzleGameDesc.m_rotateDegreesForMinVolume) / (this.m_puzzleGameDesc.m_rotateDegreesForMaxVolume - this.m_puzzleGameDesc.m_rotateDegreesForMinVolume) * (this.m_puzzleGameDesc.m_maxVolume - this.m_puzzleGameDesc.m_minVolume) + this.m_puzzleGameDesc.m_minVolume);
            }
            // Each call moves the deadline muteMoveInterval seconds ahead, so the sound fades to
            // silence only after rotation input stops.
            this.m_nextMuteMoveTime = DateTime.Now.AddSeconds(m_puzzleGameDesc.m_muteMoveInterval);
        }

        /// <summary>
        /// Clearing the flag makes the next SetMoveVoice call Play again.
        /// </summary>
        public void StopMoveSound()
        {
            this.m_criAudioSourceHelperImpl.StopAll();
            this.m_isMoveSoundPlayed = false;
        }

        /// <summary>
        /// Only the x and y of the gesture delta are passed on; a zero delta raises nothing.
        /// </summary>
        private void ManipulationTransformedHandler(object sender, EventArgs e)
        {
            Vector3 deltaPosition = this.m_tansGesture.DeltaPosition;
            if (deltaPosition != Vector3.zero && this.EventOnTransformGestureSlipping != null)
            {
                this.EventOnTransformGestureSlipping(deltaPosition.x, deltaPosition.y);
            }
        }

        private void ClearData()
        {
            this.m_needLerp = false;
            this.m_lerpCount = 0;
            this.m_solarSystemPosList.Clear();
            this.m_solarSystemIdList.Clear();
            this.m_solarSystemLinkInfos.Clear();
            this.m_solarSystemHintStateList.Clear();
            this.m_solarSystemHintAddIndexList.Clear();
            this.m_solarSystemNotHintIndexList.Clear();
            // Resetting rotation matters because InitSolarsystemPos sets point positions in world
            // space, and they must be placed unrotated.
            this.m_solarsystemRoot.rotation = Quaternion.identity;
        }

        /// <summary>
        /// Places each solar system point in a sphere of radius starRange around m_centerPos. Plane
        /// coordinates come from the real star positions, and depth is random within the sphere. It
        /// also fills the id and hint lists in the same index order.
        /// </summary>
        private void InitSolarsystemPos(GDBStargroupInfo stargroupInfo)
        {
            float maxDistance = 0f;
            List<float> distanceList = new List<float>();
            for (int i = 0; i < stargroupInfo.SolarSystems.Count; i++)
            {
                GDBSolarSystemSimpleInfo gdbsolarSystemSimpleInfo = stargroupInfo.SolarSystems[i];
                // The offset from the star group's location uses Z for the first plane axis and X
                // for the second. The magnitude on the next lines treats it as a Vector3 with z =
                // 0.
                Vector2 offset = new Vector2((float)gdbsolarSystemSimpleInfo.GLocationZ - stargroupInfo.GLocationZ, (float)gdbsolarSystemSimpleInfo.GLocationX - stargroupInfo.GLocationX);
                this.m_solarSystemPosList.Add(offset);
                float distance = Vector3.Magnitude(offset);
                maxDistance = Math.Max(maxDistance, distance);
                distanceList.Add(distance);
                this.m_solarSystemIdList.Add(gdbsolarSystemSimpleInfo.Id);
                // The system that Init was called for starts hinted and is queued for animation.
                // Every other system waits in the unhinted list for SetHintSolarSystem.
                if (gdbsolarSystemSimpleInfo.Id == this.m_solarSystemId)
                {
                    this.m_solarSystemHintStateList.Add(true);
                    this.m_solarSystemHintAddIndexList.Add(i);
                }
                else
                {
                    this.m_solarSystemNotHintIndexList.Add(i);
                    this.m_solarSystemHintStateList.Add(false);
                }
            }
            // Scales the farthest system to just inside starRange; the +0.5 keeps every scaled
            // radius below starRange, so the square root below stays real. Example: starRange 10
            // and maxDistance 4.5 give scale 2.
            float scale = this.m_puzzleGameDesc.m_starRange / (maxDistance + 0.5f);
            for (int j = 0; j < this.m_solarSystemPosList.Count; j++)
            {
                List<Vector2> solarSystemPosList = this.m_solarSystemPosList;
                int index = j;
                Vector2 posForX = this.m_solarSystemPosList[j];
                // The scaled offsets are shifted onto the centre's y and z, and this list then
                // holds world plane coordinates.
                float x = posForX.x * scale + this.m_centerPos.y;
                Vector2 posForY = this.m_solarSystemPosList[j];
                solarSystemPosList[index] = new Vector2(x, posForY.y * scale + this.m_centerPos.z);
            }
            // The pool size is taken before the loop, so only indices at or beyond the old size
            // are instantiated, and the hide loop covers only old surplus children.
            int count = this.PointAnimates[0].Count;
            for (int k = 0; k < this.m_solarSystemPosList.Count; k++)
            {
                float planarRadiusSqr = distanceList[k] * distanceList[k] * scale * scale;
                // The half-depth keeps the point inside the sphere. With starRange 10 and a scaled
                // radius of 6 (distance 3 × scale 2) it is sqrt(100−36) = 8, so depth falls in
                // [−8, 8] around centre x.
                float maxDepth = (float)Math.Sqrt((double)(this.m_puzzleGameDesc.m_starRange * this.m_puzzleGameDesc.m_starRange - planarRadiusSqr));
                if (k >= count)
                {
                    GameObject pointObj = UnityEngine.Object.Instantiate<GameObject>(this.m_solarSystemPoint);
                    // Passing false keeps the template's local transform, and appending keeps
                    // child k in step with PointAnimates[0][k].
                    pointObj.transform.SetParent(this.m_solarsystemPointRoot, false);
                    this.PointAnimates[0].Add(pointObj.GetComponent<Animator>());
                }
                Transform child = this.m_solarsystemPointRoot.GetChild(k);
                child.gameObject.SetActive(true);
                float depth = (float)this.m_random.NextDouble() - 0.5f;
                depth *= 2f * maxDepth;
                depth += this.m_centerPos.x;
                child.position = new Vector3(depth, this.m_solarSystemPosList[k].x, this.m_solarSystemPosList[k].y);
            }
            // Points left over from a larger previous puzzle are hidden, not destroyed.
            for (int l = this.m_solarSystemPosList.Count; l < count; l++)
            {
                this.m_solarsystemPointRoot.GetChild(l).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Keeps only links whose two ends are both in this star group and turns their solar system
        /// ids into indices. It then draws the link lines on the sphere.
        /// </summary>
        private void InitSolarsystemLink(GDBStarfieldsInfo starfieldsInfo, GDBStargroupInfo stargroupInfo)
        {
            int id = stargroupInfo.Id;
            foreach (GDBLinkInfo gdblinkInfo in starfieldsInfo.LinkList)
            {
                if (gdblinkInfo.FromStargroupID == gdblinkInfo.ToStargroupID && gdblinkInfo.FromStargroupID == id)
                {
                    // An id not found in this group gives −1; that link is logged and skipped, not
                    // stored.
                    int startIndex = this.m_solarSystemIdList.IndexOf(gdblinkInfo.FromSolarSystemID);
                    int endIndex = this.m_solarSystemIdList.IndexOf(gdblinkInfo.ToSolarSystemID);
                    if (startIndex < 0 || endIndex < 0)
                    {
                        Debug.LogError(string.Format("Error Link in StarFild:{0} Stargroup:{1} between SolarSystem:{2} and SolarSystem:{3}", new object[]
                        {
                            starfieldsInfo.Id,
                            id,
                            gdblinkInfo.FromSolarSystemID,
                            gdblinkInfo.ToSolarSystemID
                        }));
                    }
                    else
                    {
                        List<SolarSystemLinkInfo> solarSystemLinkInfos = this.m_solarSystemLinkInfos;
                        SolarSystemLinkInfo item = new SolarSystemLinkInfo
                        {
                            m_startSolarSystemIndex = startIndex,
                            m_endSolarSystemIndex = endIndex
                        };
                        solarSystemLinkInfos.Add(item);
                    }
                }
            }
            // Drawn only here, in local space, because these lines are children of the rotating
            // sphere and follow it without updates.
            this.SetLines(PuzzleGameBGUIController.PuzzleGameObj.SolarSystem);
        }

        /// <summary>
        /// Draws random Euler angles until the matching rate falls in the configured band. The band
        /// must be reachable, because the loop only ends when a sample lands in it.
        /// </summary>
        private void InitSolarsystemRotation()
        {
            float matchingRate = -1f;
            while (matchingRate < this.m_puzzleGameDesc.m_defultMatchingRateMin || matchingRate > this.m_puzzleGameDesc.m_defultMatchingRateMax)
            {
                // Each axis is a whole number of degrees from 0 to 359.
                this.m_rotation = new Vector3(this.m_random.Next(360), this.m_random.Next(360), this.m_random.Next(360));
                Quaternion quaternion = Quaternion.Euler(this.m_rotation);
                // Scores the angles after a round trip through Quaternion, as the sphere would
                // report them, not the raw draw.
                matchingRate = this.GetMatchingRate(quaternion.eulerAngles);
            }
            this.m_solarsystemRoot.rotation = Quaternion.Euler(this.m_rotation);
        }

        /// <summary>
        /// Rebuilds everything that depends on the sphere's rotation: shadow points from the
        /// current star positions, then shadow lines between them, then the cast lines from each
        /// star to its shadow.
        /// </summary>
        private void UpdateShadow()
        {
            this.SetPoint(PuzzleGameBGUIController.PuzzleGameObj.Shadow, this.m_solarsystemPointRoot);
            this.SetLines(PuzzleGameBGUIController.PuzzleGameObj.Shadow);
            this.SetCastLinePos();
        }

        /// <summary>
        /// Draws one cast line per solar system in world space from the star point to its shadow
        /// point, growing the pool as needed. It reads the backing arrays directly, which exist
        /// once OnBindFiledsCompleted has used the properties.
        /// </summary>
        private void SetCastLinePos()
        {
            int castLinePoolIndex = 3;
            int count = this.m_lineAnimates[castLinePoolIndex].Count;
            for (int i = 0; i < this.m_solarSystemIdList.Count; i++)
            {
                if (i >= count)
                {
                    GameObject castLineObj = UnityEngine.Object.Instantiate<GameObject>(this.m_castLine);
                    castLineObj.transform.SetParent(this.m_castLineRoot, false);
                    this.m_lineAnimates[castLinePoolIndex].Add(castLineObj.GetComponent<Animator>());
                    this.m_lines[castLinePoolIndex].Add(castLineObj.GetComponent<LineRenderer>());
                }
                // Both points are read after SetPoint has placed the shadows for this frame, so
                // UpdateShadow must call SetPoint first.
                Vector3 starPosition = this.m_solarsystemPointRoot.GetChild(i).position;
                Vector3 shadowPosition = this.m_shadowPointRoot.GetChild(i).position;
                PuzzleGameBGUIController.SetLineEffect(this.m_puzzleGameDesc.m_castLinePoints, true, this.m_lines[castLinePoolIndex][i], starPosition, shadowPosition);
            }
            for (int j = this.m_solarSystemIdList.Count; j < count; j++)
            {
                this.m_castLineRoot.GetChild(j).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Positions a point pool on the plane at x = pointRoot.x. Without posRoot it uses the flat
        /// layout, which gives the answer. With posRoot it projects that root's children by
        /// dropping world x and scaling y and z.
        /// </summary>
        private void SetPoint(PuzzleGameBGUIController.PuzzleGameObj objType, Transform posRoot = null)
        {
            int objIndex = (int)objType;
            Transform pointRoot = this.PointRoots[objIndex];
            GameObject original = this.PointInstantiateObjs[objIndex];
            int count = this.PointAnimates[objIndex].Count;
            // With posRoot, the loop runs over every child, including hidden pooled ones; the
            // trailing loop then hides those past the current solar system count.
            for (int i = 0; i < ((posRoot == null) ? this.m_solarSystemPosList.Count : posRoot.childCount); i++)
            {
                if (i >= count)
                {
                    GameObject pointObj = UnityEngine.Object.Instantiate<GameObject>(original);
                    pointObj.transform.SetParent(pointRoot, false);
                    this.PointAnimates[objIndex].Add(pointObj.GetComponent<Animator>());
                }
                Transform child = pointRoot.GetChild(i);
                // Answer points are always hidden here and are shown only by hinting or
                // completion.
                child.gameObject.SetActive(objType != PuzzleGameBGUIController.PuzzleGameObj.Answer);
                if (posRoot == null)
                {
                    // y = layout.x * shadowScale + offset.x and z = layout.y * shadowScale +
                    // offset.y.
                    child.position = new Vector3(pointRoot.position.x, this.m_solarSystemPosList[i].x * this.m_puzzleGameDesc.m_shadowScale + this.m_puzzleGameDesc.m_shadowOffset.x, this.m_solarSystemPosList[i].y * this.m_puzzleGameDesc.m_shadowScale + this.m_puzzleGameDesc.m_shadowOffset.y);
                }
                else
                {
                    // Projection example: shadowScale 0.5, offset (1,2) and a star at world
                    // (x,4,6) give a shadow at (rootX, 3, 5).
                    Vector3 position = posRoot.GetChild(i).position;
                    child.position = new Vector3(pointRoot.position.x, position.y * this.m_puzzleGameDesc.m_shadowScale + this.m_puzzleGameDesc.m_shadowOffset.x, position.z * this.m_puzzleGameDesc.m_shadowScale + this.m_puzzleGameDesc.m_shadowOffset.y);
                }
            }
            for (int j = this.m_solarSystemPosList.Count; j < count; j++)
            {
                pointRoot.GetChild(j).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Draws one line per stored link between the two linked points of the given pool,
        /// instantiating more lines as needed and hiding the rest.
        /// </summary>
        private void SetLines(PuzzleGameBGUIController.PuzzleGameObj objType)
        {
            // Only solar system lines use local positions, so they stay correct as the sphere
            // turns. Shadow and answer lines use world positions.
            bool useWorldPos = objType != PuzzleGameBGUIController.PuzzleGameObj.SolarSystem;
            int objIndex = (int)objType;
            Transform pointRoot = this.PointRoots[objIndex];
            int count = this.Lines[objIndex].Count;
            for (int i = 0; i < this.m_solarSystemLinkInfos.Count; i++)
            {
                if (i >= count)
                {
                    GameObject lineObj = UnityEngine.Object.Instantiate<GameObject>(this.LineInstantiateObjs[objIndex].gameObject);
                    lineObj.transform.SetParent(this.LineRoots[objIndex], false);
                    this.Lines[objIndex].Add(lineObj.GetComponent<LineRenderer>());
                    this.LineAnimates[objIndex].Add(lineObj.GetComponent<Animator>());
                }
                int startSolarSystemIndex = this.m_solarSystemLinkInfos[i].m_startSolarSystemIndex;
                // Link indices are solar system indices, and they are valid child indices because
                // every point pool is filled to the solar system count first.
                Vector3 startPos = useWorldPos ? pointRoot.GetChild(startSolarSystemIndex).position : pointRoot.GetChild(startSolarSystemIndex).localPosition;
                int endSolarSystemIndex = this.m_solarSystemLinkInfos[i].m_endSolarSystemIndex;
                Vector3 endPos = useWorldPos ? pointRoot.GetChild(endSolarSystemIndex).position : pointRoot.GetChild(endSolarSystemIndex).localPosition;
                PuzzleGameBGUIController.SetLineEffect(this.LinePointLists[objIndex], useWorldPos, this.Lines[objIndex][i], startPos, endPos);
            }
            Transform linesRoot = this.LineRoots[objIndex];
            for (int j = this.m_solarSystemLinkInfos.Count; j < count; j++)
            {
                linesRoot.GetChild(j).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Activates the line and places one vertex per fraction along the segment. The fractions
        /// {0, 0.5, 1} give start, midpoint and end.
        /// </summary>
        private static void SetLineEffect(List<float> linePoints, bool useWorldPos, LineRenderer line, Vector3 startPos, Vector3 endPos)
        {
            line.gameObject.SetActive(true);
            line.useWorldSpace = useWorldPos;
            line.positionCount = linePoints.Count;
            for (int i = 0; i < line.positionCount; i++)
            {
                line.SetPosition(i, startPos + (endPos - startPos) * linePoints[i]);
            }
        }

        /// <summary>
        /// Plays the normal-to-hint animation (value 1) for each queued system, on its cast line
        /// and on all three of its points. It then empties the queue, so each system animates only
        /// once.
        /// </summary>
        private void SetHintState()
        {
            for (int i = 0; i < this.m_solarSystemHintAddIndexList.Count; i++)
            {
                int index = this.m_solarSystemHintAddIndexList[i];
                this.LineAnimates[3][index].SetInteger("ConstellationPuzzleState", 1);
                for (int j = 0; j < this.PointAnimates.Length; j++)
                {
                    // Answer points are hidden by default, so a hinted one has to be shown before
                    // it animates.
                    if (j == 2)
                    {
                        this.PointAnimates[j][index].gameObject.SetActive(true);
                    }
                    this.PointAnimates[j][index].SetInteger("ConstellationPuzzleState", 1);
                }
            }
            this.m_solarSystemHintAddIndexList.Clear();
        }

        /// <summary>
        /// Sets the final animator state for every element. Cast lines and points of hinted systems
        /// get 2 and the rest get 3; every link line gets 3. All answer points are shown.
        /// </summary>
        private void SetCompleteState()
        {
            for (int i = 0; i < 4; i++)
            {
                // Cast lines are per solar system, so their state depends on the hint list; link
                // lines in pools 0–2 have no single system.
                if (i == 3)
                {
                    for (int j = 0; j < this.m_solarSystemHintStateList.Count; j++)
                    {
                        this.LineAnimates[i][j].SetInteger("ConstellationPuzzleState", this.m_solarSystemHintStateList[j] ? 2 : 3);
                    }
                }
                else
                {
                    foreach (Animator animator in this.LineAnimates[i])
                    {
                        animator.SetInteger("ConstellationPuzzleState", 3);
                    }
                }
            }
            foreach (List<Animator> pointAnimates in this.PointAnimates)
            {
                for (int k = 0; k < this.m_solarSystemHintStateList.Count; k++)
                {
                    pointAnimates[k].gameObject.SetActive(true);
                    pointAnimates[k].SetInteger("ConstellationPuzzleState", this.m_solarSystemHintStateList[k] ? 2 : 3);
                }
            }
        }

        /// <summary>
        /// Folds each Euler angle to its distance from 0 in [0, 180], sums the three, and scales so
        /// that 0 gives 1 and the largest sum of 540 gives 0. Angles (90, 0, 350) give 90+0+10 =
        /// 100 and a rate of 1 − 100/540 ≈ 0.815.
        /// </summary>
        private float GetMatchingRate(Vector3 rotation)
        {
            float offsetX = this.GetRotateOffsetInOneDirection(rotation.x);
            float offsetY = this.GetRotateOffsetInOneDirection(rotation.y);
            float offsetZ = this.GetRotateOffsetInOneDirection(rotation.z);
            return 1f - (offsetX + offsetY + offsetZ) / 540f;
        }

        /// <summary>
        /// 270 folds to 90; the absolute value first handles negative input.
        /// </summary>
        private float GetRotateOffsetInOneDirection(float offset)
        {
            offset = Math.Abs(offset);
            if (offset > 180f)
            {
                offset = 360f - offset;
            }
            return offset;
        }

        /// <summary>
        /// Volume goes to the sound's "StartDataRecover_Speed" parameter, not to an audio source
        /// volume.
        /// </summary>
        private void SetVolume(float volume)
        {
            this.m_criAudioSourceHelperImpl.SetSoundParameter("StartDataRecover_Speed", volume);
        }

        /// <summary>
        /// Supplies every tuning value: ranges, scales, offsets, volume thresholds, lerp timing and
        /// matching-rate bands.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public PuzzleGame3DSceneDesc m_puzzleGameDesc;

        [AutoBind("./MoveSound", AutoBindAttribute.InitState.NotInit, false)]
        public CRIAudioSourceHelperImpl m_criAudioSourceHelperImpl;

        /// <summary>
        /// The rotating sphere; star points and link lines sit under it and turn with it.
        /// </summary>
        [AutoBind("./PuzzleGame/Star/Sphere", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_solarsystemRoot;

        [AutoBind("./PuzzleGame/Star/Sphere/Points", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_solarsystemPointRoot;

        /// <summary>
        /// Template for star points and the first element of PointAnimates[0].
        /// </summary>
        [AutoBind("./PuzzleGame/Star/Sphere/Points/Sphere", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_solarSystemPoint;

        [AutoBind("./PuzzleGame/Star/Sphere/Lines", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_solarsystemLinkLineRoot;

        [AutoBind("./PuzzleGame/Star/Sphere/Lines/Line", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_solarsystemLinkLine;

        [AutoBind("./PuzzleGame/Plane/Answer/Points", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_answerPointRoot;

        [AutoBind("./PuzzleGame/Plane/Answer/Points/Sphere", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_answerPoint;

        [AutoBind("./PuzzleGame/Plane/Answer/Lines", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_answerLinkLineRoot;

        [AutoBind("./PuzzleGame/Plane/Answer/Lines/Line", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_answerLinkLine;

        [AutoBind("./PuzzleGame/Plane/Shadow/Points", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_shadowPointRoot;

        [AutoBind("./PuzzleGame/Plane/Shadow/Points/Sphere", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shadowPoint;

        [AutoBind("./PuzzleGame/Plane/Shadow/Lines", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_shadowLinkLineRoot;

        [AutoBind("./PuzzleGame/Plane/Shadow/Lines/Line", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shadowLinkLine;

        [AutoBind("./PuzzleGame/CastLines", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_castLineRoot;

        [AutoBind("./PuzzleGame/CastLines/Line", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_castLine;

        private GameObject[] m_lineInstantiateObjs;

        private GameObject[] m_pointInstantiateObjs;

        private Transform[] m_lineRoots;

        private Transform[] m_pointRoots;

        private List<Animator>[] m_pointAnimates;

        private List<Animator>[] m_lineAnimates;

        private List<LineRenderer>[] m_lines;

        private List<float>[] m_linePointLists;

        /// <summary>
        /// Filled with raw offsets from the star group and then replaced by world plane coordinates
        /// (y, z) in InitSolarsystemPos.
        /// </summary>
        private List<Vector2> m_solarSystemPosList = new List<Vector2>();

        /// <summary>
        /// Only links with both ends inside the current star group.
        /// </summary>
        private List<PuzzleGameBGUIController.SolarSystemLinkInfo> m_solarSystemLinkInfos = new List<PuzzleGameBGUIController.SolarSystemLinkInfo>();

        private bool m_isMoveSoundPlayed;

        /// <summary>
        /// Holds the random start angles after Init and the slerp start after CompletePuzzleGame.
        /// </summary>
        private Vector3 m_rotation;

        /// <summary>
        /// MaxValue means no mute is pending.
        /// </summary>
        private DateTime m_nextMuteMoveTime = DateTime.MaxValue;

        private int m_solarSystemId;

        /// <summary>
        /// Index i here is solar system i in every point pool and in the hint lists.
        /// </summary>
        private List<int> m_solarSystemIdList = new List<int>();

        /// <summary>
        /// One flag per solar system, telling whether it has been revealed; SetCompleteState uses
        /// it to choose state 2 or 3.
        /// </summary>
        private List<bool> m_solarSystemHintStateList = new List<bool>();

        /// <summary>
        /// Indices revealed but not yet animated; SetHintState empties it.
        /// </summary>
        private List<int> m_solarSystemHintAddIndexList = new List<int>();

        /// <summary>
        /// Indices still unrevealed, from which SetHintSolarSystem draws.
        /// </summary>
        private List<int> m_solarSystemNotHintIndexList = new List<int>();

        private System.Random m_random = new System.Random();

        /// <summary>
        /// Taken from the star point root at bind time; x is the depth centre and y, z the plane
        /// centre.
        /// </summary>
        private Vector3 m_centerPos;

        /// <summary>
        /// 1 is used for newly hinted elements, 2 at completion for hinted ones and 3 at completion
        /// for the rest.
        /// </summary>
        private const string AnimatorStateParam = "ConstellationPuzzleState";

        private const int AnimatorParamNormalToComplete = 3;

        private const int AnimatorParamHintToComplete = 2;

        private const int AnimatorParamNormalToHint = 1;

        /// <summary>
        /// Set by CompletePuzzleGame and cleared by Update when the slerp is done or by ClearData.
        /// </summary>
        private bool m_needLerp;

        /// <summary>
        /// Frames counted since the slerp started.
        /// </summary>
        private int m_lerpCount;

        /// <summary>
        /// Bound to the same object as m_fullscreenLayer, so the gesture receives touches through
        /// that layer.
        /// </summary>
        [AutoBind("./ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
        public ScreenTransformGesture m_tansGesture;

        [AutoBind("./ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
        public FullscreenLayer m_fullscreenLayer;

        /// <summary>
        /// Values double as indices into the pool and template arrays, so their order must match
        /// those arrays.
        /// </summary>
        private enum PuzzleGameObj
        {
            SolarSystem,
            Shadow,
            Answer,
            CastLine,
            Max
        }

        /// <summary>
        /// Both fields are indices into m_solarSystemIdList and so into every point pool's
        /// children.
        /// </summary>
        public struct SolarSystemLinkInfo
        {
            public int m_startSolarSystemIndex;

            public int m_endSolarSystemIndex;
        }
    }
}
