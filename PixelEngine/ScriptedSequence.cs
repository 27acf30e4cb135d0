using System;
using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// Runs its steps in order while it is in the scene. Each step runs its StartAction when it begins and ends
	/// when its FinishCheck returns true, or, without a FinishCheck, after StepLengthSeconds (at once if 0).
	/// </summary>
	public class ScriptedSequence : PixEntity
	{
		int stepIndex = -1;
		float stepSeconds;

		public IList<SequenceStep> Steps { get; set; }
		public bool RemoveFromSceneOnFinish { get; set; }

		public void Start()
		{
			BeginStep(0);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (stepIndex < 0)
				return;

			stepSeconds += secondsElapsed;
			while (stepIndex >= 0 && StepIsOver(Steps[stepIndex]))
			{
				BeginStep(stepIndex + 1);
			}
		}

		bool StepIsOver(SequenceStep step)
		{
			if (step.FinishCheck != null)
				return step.FinishCheck(this);
			return stepSeconds >= step.StepLengthSeconds;
		}

		void BeginStep(int index)
		{
			stepSeconds = 0;
			if (Steps == null || index >= Steps.Count)
			{
				stepIndex = -1;
				if (RemoveFromSceneOnFinish && Scene != null)
					Scene.RemoveObject(this);
				return;
			}
			stepIndex = index;
			Steps[index].StartAction?.Invoke();
		}
	}

	public class SequenceStep
	{
		public Action StartAction { get; set; }
		public float StepLengthSeconds { get; set; }
		public Func<ScriptedSequence, bool> FinishCheck { get; set; }
	}
}
