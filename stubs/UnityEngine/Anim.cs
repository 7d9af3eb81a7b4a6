// Stand-in for the Unity engine: legacy Animation, Animator and ParticleSystem; nothing moves or is drawn, they keep the state and values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] bool playing;
		// The state last played or faded to (null: the default clip).
		public string current;

		/// <summary>
		/// A name with no state makes and stores a new state here; Unity's indexer gives null for a
		/// state the component does not have.
		/// </summary>
		public AnimationState this[string name] {
			get {
				if (states == null)
					states = new Dictionary<string, AnimationState>();
				AnimationState s;
				if (!states.TryGetValue(name, out s)) {
					s = new AnimationState();
					s.name = name;
					states[name] = s;
				}
				return s;
			}
		}

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// Always true here; Unity's Play returns false when there is no clip to play.
		/// </summary>
		public bool Play()
		{
			playing = true;
			return true;
		}

		public bool Play(string animation)
		{
			current = animation;
			playing = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			current = animation;
			playing = true;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		// The state last played or faded to.
		public string current;
		[NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();

		public void Play(string stateName)
		{
			current = stateName;
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration)
		{
			current = stateName;
		}

		// Moves the value toward the target, a deltaTime/dampTime share of the way.
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			if (dampTime <= 0f) {
				floats[name] = value;
				return;
			}
			float v = GetFloat(name);
			floats[name] = v + (value - v) * Mathf.Clamp01(deltaTime / dampTime);
		}

		public float GetFloat(string name)
		{
			float v;
			return floats.TryGetValue(name, out v) ? v : 0f;
		}
	}

	public class ParticleSystem : Component
	{
		public float startSpeed = 5f;
		[SerializeField] internal MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		[SerializeField] internal bool m_EmissionEnabled = true;
		[SerializeField] internal MinMaxCurve m_Rate = new MinMaxCurve(10f);

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		// The modules are handles: setting their values writes to the system.
		public struct MainModule
		{
			ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public MinMaxGradient startColor {
				get { return system.m_StartColor; }
				set { system.m_StartColor = value; }
			}
		}

		public struct EmissionModule
		{
			ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled {
				get { return system.m_EmissionEnabled; }
				set { system.m_EmissionEnabled = value; }
			}

			public MinMaxCurve rate {
				get { return system.m_Rate; }
				set { system.m_Rate = value; }
			}
		}

		[Serializable]
		public struct MinMaxCurve
		{
			public float constantMax;

			public MinMaxCurve(float constant)
			{
				constantMax = constant;
			}

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve(constant);
			}
		}

		[Serializable]
		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color)
			{
				this.color = color;
			}

			public static implicit operator MinMaxGradient(Color color)
			{
				return new MinMaxGradient(color);
			}
		}
	}
}
