/*
 * Holds the native object that CML.CML.Pmap24 creates for an object ID and sub-index, exposes it
 * through the shared Pmap pointer type, and deletes it on explicit disposal.
 */
namespace CMLCOMLib
{
    public partial class Pmap24Obj : PmapObj
	{
		internal unsafe CML.Pmap24* cmlPmap24;

		internal override unsafe CML.Pmap* getPointer()
		{
			// The pointer is null until Init runs, and callers using the base type see only this
			// cast.
			return (CML.Pmap*)cmlPmap24;
		}

		internal override unsafe void Init(ushort objID, byte sub)
		{
			cmlPmap24 = CML.CML.Pmap24(objID, sub);
		}

		private unsafe void DeletePmap()
		{
			CML.CML.delete(cmlPmap24);
		}

		//デストラクタの実体
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					#region メンバ変数の解放

					DeletePmap();

					#endregion
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
