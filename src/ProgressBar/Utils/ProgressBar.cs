/*
 * Helper types for the progress bars. ProgressValue holds a value and a maximum and reports the
 * value raw, truncated, normalised or as a percent. FillerProperty stores a width range.
 * OnCompleteEvent is the serializable parameterless event used for completion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ProgressBar.Utils {
	public class ProgressValue 
	{
		private float m_Value;
		private float m_MaxValue;

		public ProgressValue(float value, float MaxValue)
		{
			m_Value = value;
			m_MaxValue = MaxValue;
		}

		public void Set(float newValue)
		{
			m_Value = newValue;
		}

		public float AsFloat {
			get { return m_Value; }
		}

		public int AsInt {
			get { return (int)m_Value; }
		}
		
		public float Normalized {
			// Example: a value of 30 with a maximum of 120 gives 0.25, which PercentAsInt reports
			// as 25.
			get { return m_Value/m_MaxValue;}
		}
		
		public float PercentAsFloat {
			get { return Normalized * 100; }
		}
		
		public float PercentAsInt {
			get { return (int)PercentAsFloat; }
		}
	}
	
	
	public class FillerProperty
	{
		public float MaxWidth;
		public float MinWidth;

		public FillerProperty(float Min, float Max)
		{
			MinWidth = Min;
			MaxWidth = Max;
		}
	}
	
	[System.Serializable]
	public class OnCompleteEvent : UnityEvent { }
	
}
