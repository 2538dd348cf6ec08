// Stand-in for the maker's mobile core library: the request and UI models, the dictionary extension and the embedded resources.
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace RALNEZOInstaller.Mobile.Core.Models {
  public class HttpRequestDataModel {
    public string Method { get; set; }
    public string Path { get; set; }
    public Dictionary<string, string> QueryParams { get; set; }
  }
}

namespace RALNEZOInstaller.Mobile.Core.Models.UI {
  public class UIChoiceModel {
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("sortOrder")]
    public int SortOrder { get; set; }
  }
}

namespace RALNEZOInstaller.Mobile.Core.Extensions {
  public static class DictionaryExtensions {
    public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue) {
      return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
    }
  }
}

namespace RALNEZOInstaller.Mobile.Core.Providers {
  public class EmbeddedResourceProvider {
    private readonly Assembly assembly;

    public EmbeddedResourceProvider(Assembly assembly) {
      this.assembly = assembly;
    }

    public string GetString(string name) {
      using (var reader = new StreamReader(assembly.GetManifestResourceStream(name))) return reader.ReadToEnd();
    }
  }
}
