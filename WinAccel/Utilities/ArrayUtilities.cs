/*
 * Compares two arrays by length and by each element's value rather than by reference.
 */
using System;

namespace WinAccel.Utilities {
	internal static class ArrayUtilities {
		/// <summary>
		/// 配列の中身が等しいかチェック
		/// </summary>
		internal static bool Equals(Array array1, Array array2) {

            // Two null arrays count as equal, while a single null does not.
            if( array1 == null || array2 == null ) {
                return ( array1 == array2 );
            }

			if( array1.Length == array2.Length ) {
				for( int i = 0 ; i < array1.Length ; i++ ) {
					if( array1.GetValue( i ) == null ) {
						if( array2.GetValue( i ) != null ) {
							return false;
						}
					} else {
						// The first array's element decides equality, so a boxed 1 and a boxed 1L
						// differ.
						if( false == array1.GetValue( i ).Equals( array2.GetValue( i ) ) ) {
							return false;
						}
					}
				}
			} else {
				return false;
			}

			return true;
		}

	}

}
