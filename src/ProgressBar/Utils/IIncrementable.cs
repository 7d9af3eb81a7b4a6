namespace ProgressBar.Utils
{
    /// <summary>
    /// Implemented by values raised by a fraction of their total, not by absolute amounts.
    /// </summary>
    public interface IIncrementable
    {
        /// <summary>
        /// increments value for percents
        /// </summary>
        /// <param name="inc">for ex. 0.4 it will be + 40% of the total, 0.2 -> 20%</param>
        void IncrementValue(float inc);
    }
}
