/*
 * Animates a radial Image fill toward a target fraction. Callers set the target in percent through
 * Value, IncrementValue or DecrementValue, and the target is kept between 0 and 1. Update moves
 * the shown fraction toward it at ProgressSpeed per second. It then updates the fill and the
 * optional percent text, and fires the completion event when the bar arrives at full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ProgressBar.Utils;
namespace ProgressBar
{
	[RequireComponent(typeof(Image))]
	public class ProgressRadialBehaviour : MonoBehaviour, IIncrementable, IDecrementable {
		
		#region Fields
		private Image m_Fill;
		/// <summary>
		/// Target fraction from 0 to 1; the shown fill trails it through TransitoryValue.
		/// </summary>
		private float m_Value;
		
		[SerializeField]
		private Text m_AttachedText;
		public float ProgressSpeed;
		public bool TriggerOnComplete;
		
		[SerializeField]
		private OnCompleteEvent OnCompleteMethods;
		#endregion Fields
		
		#region Properties
		public float Value 
		{ 	get  
			{
				// Reports the target, not the shown fill, as a rounded percent: 0.456 reads as 46.
				return Mathf.Round(m_Value * 100); 
			} 
			set 
			{
				SetFillerSizeAsPercentage(value);
			}
		}
		
		public float TransitoryValue { get; private set;}
		
		public bool isDone 
		{
			get { return m_Value == 1;}
		}
		
		public bool isPaused 
		{
			// True once the animation has caught up with the target.
			get { return TransitoryValue == m_Value;}
		}
		#endregion Properties
		
		#region Methods
		void Start () {
			m_Fill = GetComponent<Image>();
			m_Value = 0;
			SetFillerSize(0);
		}
		
		void Update()
		{
			if (TransitoryValue != m_Value) 
			{
				float diff = m_Value - TransitoryValue;
		
				if (diff > 0) 
				{
					// ProgressSpeed is a fraction per second: at 0.5, an empty bar fills in 2
					// seconds, and any overshoot snaps to the target.
					TransitoryValue += ProgressSpeed * Time.deltaTime;
					if (TransitoryValue >= m_Value) {
						TransitoryValue = m_Value;
					}
				}  
				else if (diff < 0)
				{
					TransitoryValue -= ProgressSpeed * Time.deltaTime;
					if (TransitoryValue <= m_Value) {
						TransitoryValue = m_Value;
					}
				}
				
				if (TransitoryValue >= 1) {
					TransitoryValue = 1;
				} else if (TransitoryValue < 0) {
					TransitoryValue = 0;
				}
				
				SetFillerSize(TransitoryValue);
				
				// This block runs only while the two values differ, so the event fires once, in
				// the frame the fill reaches 1.
				if (TriggerOnComplete && isPaused && isDone) 
				{
					OnComplete();	
				}
			}
		}
		
		public void SetFillerSize(float fill)
		{
			if (m_AttachedText) {
				m_AttachedText.text = Mathf.RoundToInt(fill * 100).ToString() + " %";
			}
			
			m_Fill.fillAmount = fill;
		}
		
		public void SetFillerSizeAsPercentage(float Percent)
		{
			// Takes a percent: 150 becomes 1.5 and is clamped to 1.
			m_Value = Percent/100;
			if (m_Value < 0) {
				m_Value = 0;
			} else if (m_Value > 1) {
				m_Value = 1;
			}
		}
		
		public void OnComplete() 
		{
			OnCompleteMethods.Invoke();
		}
		
		public void IncrementValue(float inc)
		{
			m_Value += inc/100;
			if (m_Value > 1) {
				m_Value = 1;
			}
		}
		
		public void DecrementValue(float dec)
		{
			m_Value -= dec/100;
			if (m_Value < 0) {
				m_Value = 0;
			}
		}
		
		#endregion Methods
		
	}
}
