/*
 * Owns a 48-byte native TrackingWindows block initialized by TrackingWindowsInit.
 * PositionErrorWindow reads and writes the double in its first eight bytes, and Dispose frees the
 * block and nulls the pointer.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class TrackingWindowsObj : IDisposable
	{
		public unsafe TrackingWindows* cmlTrackingWindows;

		public unsafe TrackingWindowsObj()
		{
			TrackingWindows* ptr = (TrackingWindows*)Module1.@new(48uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlTrackingWindows = Module1.TrackingWindowsInit(ptr);
					success = true;
				}
				else
				{
					cmlTrackingWindows = null;
					success = true;
				}
			}
			finally
			{
				// True only if TrackingWindowsInit threw; a null allocation counts as success and
				// leaves cmlTrackingWindows null.
				if (!success)
				{
					Module1.delete(ptr);
				}
			}
		}

		private unsafe void DeleteWindows()
		{
			Module1.delete(cmlTrackingWindows);
			cmlTrackingWindows = null;
		}

		public unsafe double PositionErrorWindow
		{
			get
			{
				return *(double*)cmlTrackingWindows;
			}
			set
			{
				*(double*)cmlTrackingWindows = value;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteWindows();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
