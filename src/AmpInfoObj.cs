/*
 * Wraps one native AmpInfo block allocated at sizeof(AmpInfo) bytes; Dispose(true) frees it and
 * nulls the pointer.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class AmpInfoObj : IDisposable
	{
		public unsafe AmpInfo* cmlAmpInfo;

		public unsafe AmpInfoObj()
		{
			cmlAmpInfo = (AmpInfo*)Module1.@new((ulong)sizeof(AmpInfo));
		}

		private unsafe void DeleteInfo()
		{
			Module1.delete(cmlAmpInfo);
		}

		public unsafe string model
		{
			get
			{
				// Reads from the block's first byte up to the first zero byte as the model text.
				return new string((sbyte*)cmlAmpInfo);
			}
		}

		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				Module1.delete(cmlAmpInfo);
				cmlAmpInfo = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
