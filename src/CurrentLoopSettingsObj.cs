/*
 * Owns one 24-byte native CrntLoopConfig block. The constructor allocates it and prepares it with
 * CrntLoopConfigInit, CrntLoopKp reads and writes the short at its start, and Dispose frees it.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class CurrentLoopSettingsObj : IDisposable
	{
		public unsafe CrntLoopConfig* cmlCrnt;

		public unsafe CurrentLoopSettingsObj()
		{
			CrntLoopConfig* ptr = (CrntLoopConfig*)Module1.@new(24uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlCrnt = Module1.CrntLoopConfigInit(ptr);
					success = true;
				}
				else
				{
					cmlCrnt = null;
					success = true;
				}
			}
			finally
			{
				// Stays false only when CrntLoopConfigInit throws, so the raw block is freed
				// before the exception leaves; a null allocation counts as success and leaves
				// cmlCrnt null.
				if (!success)
				{
					Module1.delete(ptr);
				}
			}
		}

		private unsafe void DeleteConfig()
		{
			Module1.delete(cmlCrnt);
			cmlCrnt = null;
		}

		public unsafe short CrntLoopKp
		{
			get
			{
				return *(short*)cmlCrnt;
			}
			set
			{
				*(short*)cmlCrnt = value;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteConfig();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
