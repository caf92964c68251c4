// Stands in for the cut-scene sequencer add-on: a timeline of (time, target, message) events fired as playing time passes them.
using System.Collections.Generic;
using UnityEngine;
using uSequencer;

public class USSequencer : MonoBehaviour
{
	public float Duration;
	public bool playOnStart;
	public List<USTimelineEvent> events = new List<USTimelineEvent>();
	bool playing;
	float runningTime;

	public bool IsPlaying { get { return playing; } }
	public float RunningTime { get { return runningTime; } set { runningTime = value; } }

	public void AddEvent(float time, GameObject target, string message)
	{
		USTimelineEvent e = new USTimelineEvent();
		e.time = time;
		e.target = target;
		e.message = message;
		events.Add(e);
	}

	void Start() { if (playOnStart) Play(); }

	public void Play() { playing = true; }

	// Stops and rewinds.
	public void Stop() { playing = false; runningTime = 0; }

	void Update()
	{
		if (!playing) return;
		float from = runningTime;
		runningTime += Time.deltaTime;
		float end = Duration;
		for (int i = 0; i < events.Count && playing; i++)
		{
			USTimelineEvent e = events[i];
			if (e.time > end) end = e.time;
			if (e.time >= from && e.time < runningTime && e.target != null) e.target.SendMessage(e.message);
		}
		if (runningTime > end) playing = false;
	}
}

namespace uSequencer
{
	public class USTimelineEvent
	{
		public float time;
		public GameObject target;
		public string message;
	}
}
