using System;
using System.Runtime.InteropServices;

namespace ManagedWinapi.Windows
{
	/// <summary>
	/// Wrapper for the Windows RECT.
	/// </summary>
	[StructLayout(LayoutKind.Sequential), Serializable]
    public struct RECT {
		/// <summary>
		/// The left position.
		/// </summary>
		public int Left;
		/// <summary>
		/// The top position.
		/// </summary>
		public int Top;
		/// <summary>
		/// The right position.
		/// </summary>
		public int Right;
		/// <summary>
		/// The bottom position.
		/// </summary>
		public int Bottom;
		
		/// <summary>
		/// Creates a new RECT.
		/// </summary>
		/// <param name="left_">the left position
		/// </param>
		/// <param name="top_">the top position
		/// </param>
		/// <param name="right_">the right position
		/// </param>
		/// <param name="bottom_">the bottom position
		/// </param>
		public RECT(int left_, int top_, int right_, int bottom_) {
			// Keep the fields declared as Left, Top, Right, Bottom: with sequential layout, that
			// order is the marshaled memory layout.
			Left = left_;
			Top = top_;
			Right = right_;
			Bottom = bottom_;
		}
		
		/// <summary>
		/// Returns the Height.
		/// </summary>
		/// <returns> the height.
		/// </returns>
		public int Height {
			get {
				// Not normalized: Top 10 and Bottom 40 give 30, and swapped edges give -30.
				return Bottom - Top;
			}
		}
		
		/// <summary>
		/// Returns the Width.
		/// </summary>
		/// <returns> the width.
		/// </returns>
		public int Width {
			get {
				// Right minus Left, with the same sign rule as Height.
				return Right - Left;
			}
		}
 
		public SIZE Size {
			get {
				return new SIZE(Width, Height);
			}
		}
		
		public POINT Location {
			get {
				return new POINT(Left, Top);
			}
		}
	}
}
