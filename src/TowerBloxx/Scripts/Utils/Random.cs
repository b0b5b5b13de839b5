/*
 * Hands out integers from an arithmetic sequence in shuffled order, using each value once before
 * reshuffling and starting over. Initialize(4, 10, 5) fills 10, 15, 20, 25 and shuffles them with
 * a Fisher–Yates pass. Get returns the next value and reshuffles when it runs past the end.
 */
using System;

namespace TowerBloxx.Scripts.Utils
{
	public class Random
	{
		static System.Random random;
		private int min;
		private int max;
		
		private int[] array;
		private int currentIndex;

		public void Initialize(int size,int firstNumber = 0, int step = 1)
		{
			// The generator is static, so all instances share the most recently created one.
			random = new System.Random();
			
			if (size > 0)
			{
				array = new int[size];
				
				array[0] = firstNumber;

				for (int i = 1; i < size; ++i)
				{
					array[i] = array[i - 1] + step;
				}
			}
			
			Shuffle();
		}

		public int Get()
		{
			if (array != null)
			{
				if (currentIndex >= array.Length)
				{
					Shuffle();
					currentIndex = 0;
				}
				
				return array[currentIndex++];
			}
			
			return 0;
		}

		public void Shuffle()
		{
			if (array != null)
			{
				int n = array.Length;
				
				for (int i = 0; i < n; ++i) 
				{
					// k is drawn from i through n-1, which gives a Fisher–Yates shuffle.
					int k = i + random.Next(n - i);
					
					int temp = array[k];
					
					array[k] = array[i];
					
					array[i] = temp;
				}
			}
		}

		public int Size()
		{
			if (array != null)
			{
				return array.Length;
			}

			// -1 when no array exists, as after a non-positive size.
			return -1;
		}
	}
}
