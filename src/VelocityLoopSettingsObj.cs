/*
 * Owns a 48-byte native VelLoopConfig block prepared by VelLoopConfigInit. VelLoopKp reads and
 * writes the short at its start, and Dispose frees the block through DeleteConfig.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class VelocityLoopSettingsObj : IDisposable
	{
		public unsafe VelLoopConfig* cmlVel;

		public unsafe VelocityLoopSettingsObj()
		{
			VelLoopConfig* ptr = (VelLoopConfig*)Module1.@new(48uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlVel = Module1.VelLoopConfigInit(ptr);
					success = true;
				}
				else
				{
					cmlVel = null;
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

		/// <summary>
		/// Leaves cmlVel null after the delete, so the field no longer refers to the freed block.
		/// </summary>
		private unsafe void DeleteConfig()
		{
			Module1.delete(cmlVel);
			cmlVel = null;
		}

		public unsafe short VelLoopKp
		{
			get
			{
				return *(short*)cmlVel;
			}
			set
			{
				*(short*)cmlVel = value;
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
