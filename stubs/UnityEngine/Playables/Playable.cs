// Stand-in for the Unity engine: playables. A Playable is a handle on a node of a PlayableGraph:
// its time, duration, inputs with weights and (for a ScriptPlayable) its behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    internal sealed class PlayableNode
    {
        internal PlayableGraph.Graph Graph;
        internal double Time;
        internal double Duration = double.MaxValue;
        internal readonly List<PlayableNode> Inputs = new List<PlayableNode>();
        internal readonly List<float> Weights = new List<float>();
        internal PlayableBehaviour Behaviour;
        internal bool Playing;
    }

    public interface IPlayable
    {
    }

    public struct Playable : IPlayable, IEquatable<Playable>
    {
        internal readonly PlayableNode m_node;

        internal Playable(PlayableNode node) { m_node = node; }

        public static Playable Null { get { return new Playable(null); } }

        public static Playable Create(PlayableGraph graph, int inputCount = 0) { return new Playable(graph.AddNode(null, inputCount)); }

        public bool IsValid() { return m_node != null; }
        public PlayableGraph GetGraph() { return new PlayableGraph(m_node == null ? null : m_node.Graph); }
        public double GetTime() { return m_node == null ? 0 : m_node.Time; }
        public void SetTime(double value) { if (m_node != null) m_node.Time = value; }
        public double GetDuration() { return m_node == null ? 0 : m_node.Duration; }
        public void SetDuration(double value) { if (m_node != null) m_node.Duration = value; }
        public int GetInputCount() { return m_node == null ? 0 : m_node.Inputs.Count; }

        public void SetInputCount(int value)
        {
            if (m_node == null) return;
            while (m_node.Inputs.Count < value) { m_node.Inputs.Add(null); m_node.Weights.Add(0f); }
            while (m_node.Inputs.Count > value) { m_node.Inputs.RemoveAt(m_node.Inputs.Count - 1); m_node.Weights.RemoveAt(m_node.Weights.Count - 1); }
        }

        public Playable GetInput(int inputPort) { return new Playable(m_node == null || inputPort < 0 || inputPort >= m_node.Inputs.Count ? null : m_node.Inputs[inputPort]); }
        public float GetInputWeight(int inputIndex) { return m_node == null || inputIndex < 0 || inputIndex >= m_node.Weights.Count ? 0f : m_node.Weights[inputIndex]; }
        public void SetInputWeight(int inputIndex, float weight) { if (m_node != null && inputIndex >= 0 && inputIndex < m_node.Weights.Count) m_node.Weights[inputIndex] = weight; }

        public void ConnectInput(int inputIndex, Playable sourcePlayable, int sourceOutputIndex, float weight = 0f)
        {
            if (m_node == null) return;
            if (inputIndex >= m_node.Inputs.Count) SetInputCount(inputIndex + 1);
            m_node.Inputs[inputIndex] = sourcePlayable.m_node;
            m_node.Weights[inputIndex] = weight;
        }

        public bool Equals(Playable other) { return ReferenceEquals(m_node, other.m_node); }
        public override bool Equals(object obj) { return obj is Playable p && Equals(p); }
        public override int GetHashCode() { return m_node == null ? 0 : m_node.GetHashCode(); }
    }

    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        readonly PlayableNode m_node;

        ScriptPlayable(PlayableNode node) { m_node = node; }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) { return Create(graph, null, inputCount); }

        /// <summary>A new node whose behaviour is a copy of the template (or a new T).</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T behaviour = template == null ? new T() : (T)Object.CloneShallow(template);
            var node = graph.AddNode(behaviour as PlayableBehaviour, inputCount);
            var p = new ScriptPlayable<T>(node);
            (behaviour as PlayableBehaviour)?.OnPlayableCreate(p);
            return p;
        }

        public T GetBehaviour() { return m_node == null ? null : m_node.Behaviour as T; }

        public bool IsValid() { return m_node != null; }

        public static implicit operator Playable(ScriptPlayable<T> playable) { return new Playable(playable.m_node); }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable.m_node != null && playable.m_node.Behaviour != null && !(playable.m_node.Behaviour is T))
                throw new InvalidCastException("Incompatible handle: " + playable.m_node.Behaviour.GetType() + " is not " + typeof(T));
            return new ScriptPlayable<T>(playable.m_node);
        }
    }

    public struct FrameData
    {
        public float deltaTime { get; internal set; }
        public float weight { get; internal set; }
        /// <summary>
        /// Equals the node's own weight here, unlike Unity, where effectiveWeight is the weight
        /// accumulated through the parent playables during graph traversal.
        /// </summary>
        public float effectiveWeight { get { return weight; } }
        public bool seekOccurred { get; internal set; }
    }

    public interface IPlayableBehaviour
    {
    }

    public abstract class PlayableBehaviour : IPlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void PrepareFrame(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    public struct PlayableGraph
    {
        internal sealed class Graph
        {
            internal readonly List<PlayableNode> Nodes = new List<PlayableNode>();
            internal IExposedPropertyTable Resolver;
        }

        readonly Graph m_graph;

        internal PlayableGraph(Graph graph) { m_graph = graph; }

        /// <summary>
        /// Internal and taking a resolver in this stub, unlike Unity, whose PlayableGraph.Create is
        /// public, takes an optional name and gets its resolver through SetResolver.
        /// </summary>
        internal static PlayableGraph Create(IExposedPropertyTable resolver) { return new PlayableGraph(new Graph { Resolver = resolver }); }

        public bool IsValid() { return m_graph != null; }

        public IExposedPropertyTable GetResolver() { return m_graph == null ? null : m_graph.Resolver; }

        public int GetPlayableCount() { return m_graph == null ? 0 : m_graph.Nodes.Count; }

        internal PlayableNode AddNode(PlayableBehaviour behaviour, int inputCount)
        {
            var node = new PlayableNode { Graph = m_graph, Behaviour = behaviour };
            for (int i = 0; i < inputCount; i++) { node.Inputs.Add(null); node.Weights.Add(0f); }
            m_graph?.Nodes.Add(node);
            return node;
        }

        internal IEnumerable<PlayableNode> Nodes { get { return m_graph == null ? new PlayableNode[0] : m_graph.Nodes.ToArray(); } }
    }

    public struct PlayableBinding
    {
        public string streamName { get; set; }
        public Object sourceObject { get; set; }
        public Type outputTargetType { get; set; }
    }

    public interface IPlayableAsset
    {
        double duration { get; }
        IEnumerable<PlayableBinding> outputs { get; }
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    [Serializable]
    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        public virtual double duration { get { return double.PositiveInfinity; } }

        public virtual IEnumerable<PlayableBinding> outputs { get { return new PlayableBinding[0]; } }
    }

    public enum PlayState
    {
        Paused = 0,
        Playing = 1
    }

    public enum DirectorWrapMode
    {
        Hold = 0,
        Loop = 1,
        None = 2
    }
}
