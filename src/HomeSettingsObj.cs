/*
 * Owns a 48-byte native HomeConfig block set up by HomeConfigInit. HomeMethod maps the int at
 * offset 0 to and from CML_HOME_METHOD, and Dispose frees the block and clears the pointer.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public class HomeSettingsObj : IDisposable
	{
		public unsafe HomeConfig* cmlHome;

		public unsafe HomeSettingsObj()
		{
			HomeConfig* ptr = (HomeConfig*)Module1.@new(48uL);
			bool success = false;
			try
			{
				if (ptr != null)
				{
					cmlHome = Module1.HomeConfigInit(ptr);
					success = true;
				}
				else
				{
					cmlHome = null;
					success = true;
				}
			}
			finally
			{
				// The block is freed here only if HomeConfigInit threw, which leaves success
				// false; after a normal return cmlHome owns it.
				if (!success)
				{
					Module1.delete(ptr);
				}
			}
		}

		private unsafe void DeleteConfig()
		{
			Module1.delete(cmlHome);
			cmlHome = null;
		}

		public unsafe CML_HOME_METHOD HomeMethod
		{
			get
			{
				return (CML_HOME_METHOD)(*(int*)cmlHome);
			}
			set
			{
				*(int*)cmlHome = (int)value;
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
