// Stand-in for spine-unity (Spine.Unity) as the project modified it: SkeletonRenderer and SkeletonAnimation, with the
// project's public graph, wrapper and meshRenderer. Nothing is drawn; the state advances in the behaviour's Update.
using System.Collections.Generic;
using FairyGUI;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Spine.Unity
{
	// A skeleton's data file. The placeholders list only the events of their animations, in Spine's JSON layout:
	// {"animations": {"ui1": {"events": [{"time": 0.05, "name": "merge"}]}}}.
	public class SkeletonDataAsset
	{
		public TextAsset skeletonJSON;

		internal List<KeyValuePair<float, string>> GetEvents(string animationName)
		{
			JToken events = skeletonJSON == null ? null : JObject.Parse(skeletonJSON.text)["animations"]?[animationName]?["events"];
			if (events == null)
				return null;
			List<KeyValuePair<float, string>> list = new List<KeyValuePair<float, string>>();
			foreach (JToken e in events)
				list.Add(new KeyValuePair<float, string>((float?)e["time"] ?? 0, (string)e["name"]));
			list.Sort((a, b) => a.Key.CompareTo(b.Key));
			return list;
		}
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public Skeleton skeleton = new Skeleton();
		public MeshRenderer meshRenderer;

		public Skeleton Skeleton { get { return skeleton; } }
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		public AnimationState state = new AnimationState();
		// The FairyGUI graph that shows the animation, and the wrapper that holds its GameObject there.
		public GGraph graph;
		public GoWrapper wrapper;

		private void Awake()
		{
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
			state.events = name => skeletonDataAsset == null ? null : skeletonDataAsset.GetEvents(name);
		}

		private void Update()
		{
			// The animation goes with the graph that shows it.
			if (graph != null && graph.isDisposed)
				Destroy(gameObject);
			else
				state.Update(Time.deltaTime);
		}
	}
}
