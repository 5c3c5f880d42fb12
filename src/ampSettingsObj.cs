/*
 * Owns a 32-byte native AmpSettings block prepared by AmpSettingsInit. synchPeriod reads and
 * writes the int at offset 0, and Dispose frees the block through DeleteSettings and clears
 * cmlSettings.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class ampSettingsObj : IDisposable
	{
		public unsafe AmpSettings* cmlSettings;

		public unsafe ampSettingsObj()
		{
			AmpSettings* ptr = (AmpSettings*)Module1.@new(32uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlSettings = Module1.AmpSettingsInit(ptr);
					success = true;
				}
				else
				{
					cmlSettings = null;
					success = true;
				}
			}
			finally
			{
				// Success is false only when AmpSettingsInit throws; the unfinished block is then
				// deleted before the exception propagates.
				if (!success)
				{
					Module1.delete(ptr);
				}
			}
		}

		private unsafe void DeleteSettings()
		{
			Module1.delete(cmlSettings);
			cmlSettings = null;
		}

		public unsafe int synchPeriod
		{
			get
			{
				return *(int*)cmlSettings;
			}
			set
			{
				*(int*)cmlSettings = value;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteSettings();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
