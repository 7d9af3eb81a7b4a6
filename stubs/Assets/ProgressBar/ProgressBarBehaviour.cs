// Replacement for the "Progress Bar" asset's linear bar: Value in percent fills its Image.
using UnityEngine;
using UnityEngine.UI;

namespace ProgressBar
{
	[RequireComponent(typeof(Image))]
	public class ProgressBarBehaviour : MonoBehaviour
	{
		private float m_Value;

		/// <summary>
		/// Percent (0-100), kept as 0-1 like ProgressRadialBehaviour.
		/// </summary>
		public float Value
		{
			get
			{
				return Mathf.Round(m_Value * 100);
			}
			set
			{
				m_Value = Mathf.Clamp01(value / 100);
				GetComponent<Image>().fillAmount = m_Value;
			}
		}
	}
}
