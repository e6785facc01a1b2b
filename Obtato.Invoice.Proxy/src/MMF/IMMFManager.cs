/*
 * Contract for a disposable memory-mapped file accessor: open the mapping or test whether it
 * exists, then read a value type from it.
 */
using System;
using System.IO.MemoryMappedFiles;

namespace Obtato.Invoice.Proxy.MMF
{
    interface IMMFManager : IDisposable
    {
        bool Open();

        bool IsExist();

        /// <summary>
        /// メモリマップドファイルからの値読取処理。
        /// </summary>
        /// <typeparam name="T">読み込むデータの型</typeparam>
        /// <returns>メモリマップドファイルから読み込んだ情報</returns>
        T Read<T>() where T : struct;

    }

}
