namespace ProgressBar.Utils
{
    /// <summary>
    /// Counterpart of IIncrementable; dec is a fraction of the total, not an absolute amount.
    /// </summary>
    public interface IDecrementable
    {
        /// <summary>
        /// decrements value for percents
        /// </summary>
        /// <param name="dec">for ex. 0.4 it will be - 40% of the total, 0.2 -> 20%</param>
        void DecrementValue(float dec);
    }
}
