/*
 * Keeps the native object returned by CML.CML.Pmap32 for an object ID and sub-index, gives the
 * base class a Pmap pointer to it, and releases it during Dispose.
 */
using System.Runtime.InteropServices;

namespace CMLCOMLib
{
    public partial class Pmap32Obj : PmapObj
	{
		internal unsafe CML.Pmap32* cmlPmap32;

		internal override unsafe CML.Pmap* getPointer()
		{
			return (CML.Pmap*)cmlPmap32;
		}

		internal override unsafe void Init(ushort objID, byte sub)
		{
			cmlPmap32 = CML.CML.Pmap32(objID, sub);
		}

		private unsafe void DeletePmap()
		{
			CML.CML.delete(cmlPmap32);
		}

		//デストラクタの実体
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Only an explicit dispose deletes the native object; with disposing false the call
			// goes straight to the base class.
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
