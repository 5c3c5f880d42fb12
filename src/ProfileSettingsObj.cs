/*
 * Owns a 56-byte native ProfileConfig block set up by ProfileConfigInit. ProfileType converts the
 * int at offset 0 to and from CML_PROFILE_TYPE, and Dispose frees the block through DeleteConfig.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class ProfileSettingsObj : IDisposable
	{
		public unsafe ProfileConfig* cmlProfile;

		public unsafe ProfileSettingsObj()
		{
			ProfileConfig* ptr = (ProfileConfig*)Module1.@new(56uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlProfile = Module1.ProfileConfigInit(ptr);
					success = true;
				}
				else
				{
					cmlProfile = null;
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

		private unsafe void DeleteConfig()
		{
			Module1.delete(cmlProfile);
			cmlProfile = null;
		}

		public unsafe CML_PROFILE_TYPE ProfileType
		{
			get
			{
				// The cast does no range check, so an int with no matching CML_PROFILE_TYPE member
				// comes back as an unnamed enum value.
				return (CML_PROFILE_TYPE)(*(int*)cmlProfile);
			}
			set
			{
				*(int*)cmlProfile = (int)value;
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
