/*
 * Turns binary config assets into in-memory tables of NPC monster, monster team, NPC script, NPC
 * ship, NPC shop and NPC talker rows, with one private method per row type. Each method wraps the
 * asset's bytes in a MemoryStream and fetches extension type info only when called off-thread flag
 * is false during play. It then has the default protobuf RuntimeTypeModel read a list of that row
 * type and adds each row to the matching member collection under its ID. No method here calls
 * another, and each writes only its own collection, so the tables can be filled in any order; each
 * logs one line once its rows are in.
 */
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using ProtoBuf.Meta;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EllaLio.ConfigData {
  public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader {

    /// <summary>
    /// Fills m_ConfigDataNpcMonsterInfoData from one asset. The extension info comes from a
    /// short-circuit test. With inThreading true the condition stops at its first operand, so
    /// neither Application.isPlaying nor the extension handler is touched, and null is passed. With
    /// inThreading false outside play mode it is also null. Only with inThreading false during play
    /// is the handler asked, by the row type's full name.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      // The using block disposes the stream after the loop and the log line, and also when
      // deserialization or an Add throws part way.
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterInfo).FullName);
        // The as-cast yields null instead of throwing when the result is not a List of this row
        // type; the foreach below would then fail with a NullReferenceException, so the asset has
        // to hold a list of exactly ConfigDataNpcMonsterInfo.
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterInfo>), extDescObj) as List<ConfigDataNpcMonsterInfo>;
        foreach (var data in datas) {
          // Rows are added in the order they appear in the stream, each keyed by its own ID value.
          m_ConfigDataNpcMonsterInfoData.Add(data.ID, data);
        }
        // Reached only after every row was added; an empty list adds nothing and this line is
        // still logged.
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcMonsterLevelBufInfo rows into m_ConfigDataNpcMonsterLevelBufInfoData by
    /// ID, with the same thread and play-mode gate on extension info as the monster table above.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterLevelBufInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        // Example: called with inThreading false while the game runs, the handler is queried with
        // typeof(ConfigDataNpcMonsterLevelBufInfo).FullName, so moving the row type to another
        // namespace changes the lookup key.
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterLevelBufInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterLevelBufInfo>), extDescObj) as List<ConfigDataNpcMonsterLevelBufInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcMonsterLevelBufInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterLevelBufInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcMonsterLevelBufListInfo rows. A stream holding three rows with IDs 1, 2
    /// and 3 ends as three entries under keys 1, 2 and 3.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterLevelBufListInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterLevelBufListInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterLevelBufListInfo>), extDescObj) as List<ConfigDataNpcMonsterLevelBufListInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcMonsterLevelBufListInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterLevelBufListInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcMonsterLevelDropInfo rows into their collection by ID, following the same
    /// stream, deserialize, add and log sequence.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterLevelDropInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        // The type passed to the handler and the list type below must name the same row type, or
        // the extension info and the data read would not match.
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterLevelDropInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterLevelDropInfo>), extDescObj) as List<ConfigDataNpcMonsterLevelDropInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcMonsterLevelDropInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterLevelDropInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcMonsterLevelDropListInfo rows. If an Add throws, the rows added before it
    /// stay in the collection and the success line below is skipped.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterLevelDropListInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterLevelDropListInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterLevelDropListInfo>), extDescObj) as List<ConfigDataNpcMonsterLevelDropListInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcMonsterLevelDropListInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterLevelDropListInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcMonsterTeamInfo rows, keyed by ID, into
    /// m_ConfigDataNpcMonsterTeamInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterTeamInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterTeamInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterTeamInfo>), extDescObj) as List<ConfigDataNpcMonsterTeamInfo>;
        // The collection is not cleared first, so calling this twice offers every row to Add a
        // second time under the same IDs.
        foreach (var data in datas) {
          m_ConfigDataNpcMonsterTeamInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterTeamInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcMonsterTeamRandomPool rows. The pool rows are stored as read, one entry
    /// per ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcMonsterTeamRandomPool(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcMonsterTeamRandomPool).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcMonsterTeamRandomPool>), extDescObj) as List<ConfigDataNpcMonsterTeamRandomPool>;
        foreach (var data in datas) {
          m_ConfigDataNpcMonsterTeamRandomPoolData.Add(data.ID, data);
        }
        // The row type name in each log message tells which table finished, so the last message
        // seen shows where a failed load stopped.
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcMonsterTeamRandomPool");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcScriptDailogInfo rows into m_ConfigDataNpcScriptDailogInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcScriptDailogInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcScriptDailogInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcScriptDailogInfo>), extDescObj) as List<ConfigDataNpcScriptDailogInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcScriptDailogInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcScriptDailogInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcScriptParamInfo rows. When inThreading is true, nothing in this method
    /// touches the Unity Application API.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcScriptParamInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcScriptParamInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcScriptParamInfo>), extDescObj) as List<ConfigDataNpcScriptParamInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcScriptParamInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcScriptParamInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShipAIInfo rows, keyed by ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShipAIInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShipAIInfo).FullName);
        // The type argument is List of the row type, so the model reads a repeated sequence of
        // rows, not a single row.
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShipAIInfo>), extDescObj) as List<ConfigDataNpcShipAIInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShipAIInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShipAIInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShipInfo rows into m_ConfigDataNpcShipInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShipInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShipInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShipInfo>), extDescObj) as List<ConfigDataNpcShipInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShipInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShipInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShipTemplateInfo rows. Outside play mode extension info is always null
    /// here, even when inThreading is false.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShipTemplateInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShipTemplateInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShipTemplateInfo>), extDescObj) as List<ConfigDataNpcShipTemplateInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShipTemplateInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShipTemplateInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShopItemCategoryInfo rows into their collection by ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShopItemCategoryInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShopItemCategoryInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShopItemCategoryInfo>), extDescObj) as List<ConfigDataNpcShopItemCategoryInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShopItemCategoryInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShopItemCategoryInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShopItemInfo rows. The stream reads the whole byte array that GetBytes
    /// returns, from its first byte.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShopItemInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShopItemInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShopItemInfo>), extDescObj) as List<ConfigDataNpcShopItemInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShopItemInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShopItemInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShopItemListInfo rows into m_ConfigDataNpcShopItemListInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShopItemListInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShopItemListInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShopItemListInfo>), extDescObj) as List<ConfigDataNpcShopItemListInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShopItemListInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShopItemListInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShopItemSaleCountInfo rows, keyed by ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShopItemSaleCountInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShopItemSaleCountInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShopItemSaleCountInfo>), extDescObj) as List<ConfigDataNpcShopItemSaleCountInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShopItemSaleCountInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShopItemSaleCountInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcShopItemTypeInfo rows into m_ConfigDataNpcShopItemTypeInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcShopItemTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcShopItemTypeInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcShopItemTypeInfo>), extDescObj) as List<ConfigDataNpcShopItemTypeInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcShopItemTypeInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcShopItemTypeInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcTalkerInfo rows, one collection entry per row, keyed by ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcTalkerInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcTalkerInfo).FullName);
        // Passes extDescObj as chosen above, so the same bytes can be read with or without
        // extension info depending on thread and play state.
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcTalkerInfo>), extDescObj) as List<ConfigDataNpcTalkerInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcTalkerInfoData.Add(data.ID, data);
        }
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcTalkerInfo");
      }
    }

    /// <summary>
    /// Loads ConfigDataNpcTalkerResInfo rows into m_ConfigDataNpcTalkerResInfoData by ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcTalkerResInfo(BytesScriptableObjectMD5 asset, bool inThreading) {
      using (var stream = new MemoryStream(asset.GetBytes())) {
        var extDescObj = (inThreading || !UnityEngine.Application.isPlaying) ? null : ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcTalkerResInfo).FullName);
        var datas = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataNpcTalkerResInfo>), extDescObj) as List<ConfigDataNpcTalkerResInfo>;
        foreach (var data in datas) {
          m_ConfigDataNpcTalkerResInfoData.Add(data.ID, data);
        }
        // Logged inside the using block, before the stream is disposed, and only when every Add
        // above succeeded.
        Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcTalkerResInfo");
      }
    }

  }
}
