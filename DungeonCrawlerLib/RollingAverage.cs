/*
 * Averages recent values in a fixed-size ring: AddValue overwrites the oldest slot and keeps a
 * running sum, and AverageValue divides that sum by the number of slots filled so far.
 */
namespace DungeonCrawlerLib
{
    public class RollingAverage
    {
        float[] sampleValues;
        int sampleCount;
        float valueSum;
        int currentPosition;

        public RollingAverage(int sampleCount)
        {
            this.sampleValues = new float[sampleCount];
        }

        public void AddValue(float newValue)
        {
            this.valueSum -= this.sampleValues[currentPosition];
            this.valueSum += newValue;
            sampleValues[currentPosition] = newValue;

            currentPosition++;

            // sampleCount grows until it reaches the array length and then stays there, so early
            // averages use only the values added so far.
            if (currentPosition > sampleCount)
                sampleCount = currentPosition;

            // On wrapping, the sum is rebuilt from the stored values. With capacity 3, adding 2, 4
            // and 6 gives 12 / 3 = 4; adding 8 then replaces the 2, giving 18 / 3 = 6.
            if (currentPosition >= this.sampleValues.Length)
            {
                currentPosition = 0;
                this.valueSum = 0;
                foreach (float val in sampleValues)
                {
                    this.valueSum += val;
                }
            }
        }

        public float AverageValue
        {
            get 
            {
                if (this.sampleCount == 0)
                    return 0;

                return this.valueSum / this.sampleCount; 
            }
        }
    }
}
