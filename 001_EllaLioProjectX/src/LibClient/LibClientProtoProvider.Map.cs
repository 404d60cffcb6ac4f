using System;
using System.Collections.Generic;
using System.Reflection;
using EllaLio.LibClient;

namespace EllaLio.ProjectX.LibClient
{
    public partial class LibClientProtoProvider
    {
        private const string MsgIdPrefix = "MsgId_";

        /// <summary>
        /// Fills both maps from the MsgId_ constants: MsgId_X names message X, looked up among the
        /// game messages (EllaLio.ProjectX.Protocol) and the local connection events (EllaLio.LibClient).
        /// </summary>
        public LibClientProtoProvider()
        {
            _idDic = new Dictionary<int, Type>();
            _typeDic = new Dictionary<Type, int>();
            var assembly = typeof(LibClientProtoProvider).Assembly;
            var protocolNamespace = typeof(LibClientProtoProvider).Namespace.Replace(".LibClient", ".Protocol");
            var localNamespace = typeof(ProtoConst).Namespace;
            var fields = typeof(LibClientProtoProvider).GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (var field in fields)
            {
                if (!field.IsLiteral || field.FieldType != typeof(int) || !field.Name.StartsWith(MsgIdPrefix))
                {
                    continue;
                }
                var msgName = field.Name.Substring(MsgIdPrefix.Length);
                var msgType = assembly.GetType(protocolNamespace + "." + msgName) ?? assembly.GetType(localNamespace + "." + msgName);
                if (msgType == null)
                {
                    continue;
                }
                var msgId = (int)field.GetRawConstantValue();
                if (_idDic.ContainsKey(msgId))
                {
                    throw new InvalidOperationException(string.Format("LibClientProtoProvider: id {0} is given to both {1} and {2}", msgId, _idDic[msgId].Name, msgName));
                }
                _idDic.Add(msgId, msgType);
                _typeDic.Add(msgType, msgId);
            }
        }

        /// <summary>
        /// Returns null for an id that names no message.
        /// </summary>
        public Type GetTypeById(int vId)
        {
            Type type;
            return _idDic.TryGetValue(vId, out type) ? type : null;
        }

        /// <summary>
        /// Returns 0 (no message has it) for a type that is not a message.
        /// </summary>
        public int GetIdByType(Type vType)
        {
            int id;
            if (vType != null && _typeDic.TryGetValue(vType, out id))
            {
                return id;
            }
            return 0;
        }

        public Dictionary<int, Type> GetTypeIDMap()
        {
            return _idDic;
        }
    }
}
