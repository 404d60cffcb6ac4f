// Some screens name the configurable constant ids ConfigDataConfigableConstId.
global using ConfigDataConfigableConstId = EllaLio.ConfigData.ConfigableConstId;
