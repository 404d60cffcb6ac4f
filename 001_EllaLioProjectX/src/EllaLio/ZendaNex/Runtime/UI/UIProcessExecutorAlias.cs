// Files that start executor processes name the executor delegate without its class.
global using UIProcessExecutor = EllaLio.ZendaNex.Runtime.UI.CustomUIProcess.UIProcessExecutor;
