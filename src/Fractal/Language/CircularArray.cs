/*
 * Provides a fixed-size ring buffer. Each Add overwrites the slot at the write index and then
 * advances the index, wrapping to zero at the end, so the array keeps the most recent size values.
 * The write index points at the next slot to fill, so current reads that slot, the oldest value or
 * a default, rather than the newest one. last and penultimate step back one and two slots. The
 * typed subclasses add an average over every slot, and slots never written still hold their
 * default value.
 */
using UnityEngine;

namespace Fractal.Language
{
    /// <summary>
    /// U names the subclass itself, so each typed buffer is its own closed type; the base members
    /// never use U.
    /// </summary>
    public class CircularArray<T, U> where U : CircularArray<T, U>
    {
        /// <summary>
        /// Public and written in place, so outside writes bypass row; row only wraps at
        /// values.Length.
        /// </summary>
        public T[] values;
        
        /// <summary>
        /// Expects a size of at least one, because every read and Add indexes values directly.
        /// </summary>
        public CircularArray(int size)
        {
            row = 0;
            this.size = size;
            values = new T[size];
        }

        public int row
        {
            get;
            protected set;
        }

        /// <summary>
        /// size of the CircularArray, numer of slots
        /// </summary>
        public int size
        {
            get;
            protected set;
        }

        public T current
        {
            get { return values[row]; }
        }

        /// <summary>
        /// value before current circle index, depends on the size
        /// </summary>
        public T last
        {
            get 
            { 
                int index = row;

                // With size 1, last falls back to the only slot. For example, size 4 and row 0
                // give index -1, which wraps to 3, the newest value.
                if(size >= 2)
                {
                    index = row - 1;
                    if(index < 0)
                    {
                        index = size + index;
                    }
                }
                    
                return values[index];
            }
        }

        /// <summary>
        /// value before last circle index, depends on the size
        /// </summary>
        public T penultimate
        {
            get 
            { 
                int index = row;

                // One wrap is enough because row - 2 is never below -2 and size is at least 2. For
                // example, size 4 and row 1 give -1, which wraps to 3. With size 2, penultimate
                // lands on the same slot as current.
                if(size >= 2)
                {
                    index = row - 2;

                    if(index < 0)
                    {
                        index = size + index;
                    }
                }
                    

                return values[index];
            }
        }

        public void Add(T val)
        {
            // Writes first and advances after, so once a full turn is done each Add replaces the
            // oldest value.
            values[row] = val;
            Cycle();
        }

        private void Cycle()
        {
            row++;
            if(row == values.Length)
            {
                row = 0;
            }
        }
    }


    public class CircularArrayBool : CircularArray<bool, CircularArrayBool>
    {
        public CircularArrayBool(int size) : base(size) { }

        public bool average
        {
            get 
            {
                int trueAmount = 0;
                int falseAmount = 0;
                foreach(bool val in values)
                {
                    if(val) trueAmount++;
                    else falseAmount++;
                }

                // Majority vote over all slots, with a tie counting as true: 2 true and 2 false
                // give true.
                return trueAmount >= falseAmount;
            }
        }
    }

    public class CircularArrayInt : CircularArray<int, CircularArrayInt>
    {
        public CircularArrayInt(int size) : base(size) { }
        public int average
        {
            get 
            {
                int sum = 0;
                foreach(int val in values)  sum += val;
                
                // Rounds the mean up. A sum of 7 over size 2 gives 3.5, returned as 4; a sum of -7
                // gives -3.
                return Mathf.CeilToInt((float)sum/size);
            }
        }
    }

    public class CircularArrayFloat : CircularArray<float, CircularArrayFloat>
    {
        public CircularArrayFloat(int size) : base(size) { }
        public float average
        {
            get 
            {
                float sum = 0;
                foreach(float val in values)  sum += val;
                
                // Plain mean over every slot, including slots still at zero.
                return sum / size;
            }
        }
    }

    public class CircularArrayVector2 : CircularArray<Vector2, CircularArrayVector2>
    {
        public CircularArrayVector2(int size) : base(size) { }
        public Vector2 average
        {
            get 
            {
                Vector2 sum = Vector2.zero;
                foreach(Vector2 val in values)  sum += val;

                return sum / size;
            }
        }
    }

    public class CircularArrayVector3 : CircularArray<Vector2, CircularArrayVector3>
    {
        public CircularArrayVector3(int size) : base(size) { }
        public Vector3 average
        {
            get 
            {
                Vector3 sum = Vector3.zero;
                // Each stored Vector2 widens to a Vector3 with z at zero before it is summed.
                foreach(Vector2 val in values)  sum += (Vector3)val;

                return sum / size;
            }
        }
    }
}
