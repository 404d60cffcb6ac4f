/*
 * Two-way mapping between protocol message ids and their .NET types.
 */
using System;

namespace EllaLio.LibClient.Protocol
{
    ///
    /// 协议提供者接口
    ///
    public interface IProtoProvider
    {	        
        Type GetTypeById(int vId);
        int GetIdByType(Type vType);
    }
}
