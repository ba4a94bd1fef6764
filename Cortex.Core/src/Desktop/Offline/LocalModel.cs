namespace Cortex.Core.Desktop.Offline;

/// <summary>One model that can run on this PC: its id, the name shown, and its download size.</summary>
public sealed record LocalModel(string Id, string Name, long Bytes);

/// <summary>A model offered in the offline model's choice of size.</summary>
public sealed record LocalModelOffer(LocalModel Model);
