/*
 * Owns a 20-byte native PosLoopConfig block prepared by PosLoopConfigInit. PosLoopKp reads and
 * writes the short at its start, and Dispose frees the block and nulls cmlPos.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class PositionLoopSettingsObj : IDisposable
	{
		public unsafe PosLoopConfig* cmlPos;

		public unsafe PositionLoopSettingsObj()
		{
			PosLoopConfig* ptr = (PosLoopConfig*)Module1.@new(20uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlPos = Module1.PosLoopConfigInit(ptr);
					success = true;
				}
				else
				{
					cmlPos = null;
					success = true;
				}
			}
			finally
			{
				// Reached with success false only when PosLoopConfigInit throws; the raw block is
				// then freed before the exception leaves the constructor.
				if (!success)
				{
					Module1.delete(ptr);
				}
			}
		}

		private unsafe void DeleteConfig()
		{
			Module1.delete(cmlPos);
			cmlPos = null;
		}

		public unsafe short PosLoopKp
		{
			get
			{
				return *(short*)cmlPos;
			}
			set
			{
				*(short*)cmlPos = value;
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
