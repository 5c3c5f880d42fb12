/*
 * Base for mapped variables: a subclass supplies the native Pmap pointer through getPointer, and
 * Write and Read pass int values through PmapSet and PmapGet on it.
 */
using System;
using CML;

namespace CMLCOMLib
{
	public abstract partial class PmapObj : IDisposable
	{
		internal unsafe PmapObjRedirect* PmapRedirect;

		internal abstract unsafe Pmap* getPointer();

		internal abstract void Init(ushort objID, byte sub);

		internal unsafe void Write(int val)
		{
			CML.CML.PmapSet(getPointer(), val);
		}

		internal unsafe int Read()
		{
			return CML.CML.PmapGet(getPointer());
		}

		private unsafe void DeleteRedirect()
		{
			Module1.delete(PmapRedirect);
			PmapRedirect = null;
		}

		/// <summary>
		/// Frees only PmapRedirect; whatever getPointer returns is not released here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteRedirect();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
