/*
 * Owns a 232-byte native MtrInfo block initialized by MtrInfoInit; type exposes its first two
 * bytes, and Dispose releases the block through DeleteInfo.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class MotorInfoObj : IDisposable
	{
		public unsafe MtrInfo* cmlInfo;

		public unsafe MotorInfoObj()
		{
			MtrInfo* ptr = (MtrInfo*)Module1.@new(232uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlInfo = Module1.MtrInfoInit(ptr);
					success = true;
				}
				else
				{
					cmlInfo = null;
					success = true;
				}
			}
			finally
			{
				if (!success)
				{
					Module1.delete(ptr);
				}
			}
		}

		private unsafe void DeleteInfo()
		{
			Module1.delete(cmlInfo);
			cmlInfo = null;
		}

		public unsafe short type
		{
			get
			{
				// The unsigned 16-bit value is cast to short, so a stored 65535 reads as -1, and
				// writing -1 stores 65535.
				return (short)(*(ushort*)cmlInfo);
			}
			set
			{
				*(ushort*)cmlInfo = (ushort)value;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteInfo();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
