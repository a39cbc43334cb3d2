/*
 * Returns the capabilities text of a signal generator model from JSON files embedded in the
 * assembly, looked up either by numeric product ID or by model name. Each lookup turns its key
 * into a JSON file name through a static table, then ReadCapabilitiesFromJson opens the matching
 * manifest resource and reads it as one string. The ID table is written out directly, while the
 * name table is built once at type initialization from a separate list of ID, name and file
 * triples. Resource paths found by suffix search are cached per file name so later reads skip the
 * scan, and unknown keys throw ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace NationalInstruments.NIFgenCapabilities.Internal
{
    internal static class CapabilitiesProvider
    {
        /// <summary>
        /// Maps a JSON file name, ignoring case, to the full manifest resource path;
        /// GetManifestStreamForFileName fills it the first time each file is requested.
        /// </summary>
        private static readonly Dictionary<string, string> _resourcePathsByFileName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Built once when the type initializes; a name repeated in the triples (ignoring case)
        /// makes map.Add throw there, and the type then fails to load on any use.
        /// </summary>
        private static readonly Dictionary<string, string> _capabilitiesByModelName = CreateModelNameMap();
        /// <summary>
        /// Keyed by exact product ID and kept apart from the triples in CreateModelNameMap, so an
        /// entry added only here can be found by ID but not by name.
        /// </summary>
        private static readonly Dictionary<ulong, string> _capabilitiesById = new Dictionary<ulong, string>
        {
            { 29080, "nipci5402capabilities.json" },
            { 29155, "nipci5406capabilities.json" },
            { 29032, "nipci5412capabilities.json" },
            { 28684, "nipci5421capabilities.json" },
            { 29079, "nipxi5402capabilities.json" },
            { 7760, "nipxi5404capabilities.json" },
            { 29154, "nipxi5406capabilities.json" },
            { 29031, "nipxi5412capabilities.json" },
            { 28683, "nipxi5421capabilities.json" },
            { 28943, "nipxi5422capabilities.json" },
            { 28945, "nipxi5441capabilities.json" },
            { 30933, "nipxie5413_1chcapabilities.json" },
            { 30934, "nipxie5413_2chcapabilities.json" },
            { 30935, "nipxie5423_1chcapabilities.json" },
            { 30936, "nipxie5423_2chcapabilities.json" },
            { 30937, "nipxie5433_1chcapabilities.json" },
            { 30938, "nipxie5433_2chcapabilities.json" },
            { 1921762500, "nipxie5442capabilities.json" },
            { 1942275268, "nipxie5450capabilities.json" },
            { 1921893572, "nipxie5451capabilities.json" },
        };

        /// <summary>
        /// The embedded file is opened and read on every call; only its resource path is cached,
        /// not the text.
        /// </summary>
        internal static string GetCapabilities(ulong productId)
        {
            if (_capabilitiesById.TryGetValue(productId, out string capabilitiesManifestName))
            {
                return ReadCapabilitiesFromJson(capabilitiesManifestName);
            }

            throw new ArgumentException($"{productId} is not a valid product ID", nameof(productId));
        }

        /// <summary>
        /// Matching ignores case, so a name differing from a listed one only in letter case finds
        /// the same file; a null name makes TryGetValue throw ArgumentNullException instead of
        /// reaching the message below.
        /// </summary>
        internal static string GetCapabilities(string productName)
        {
            if(_capabilitiesByModelName.TryGetValue(productName, out string capabilitiesManifestName))
            {
                return ReadCapabilitiesFromJson(capabilitiesManifestName);
            }

            throw new ArgumentException($"{productName} is not a valid product name", nameof(productName));
        }

        private static Dictionary<string, string> CreateModelNameMap()
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var productIdsAndCapabilities = new[]
            {
                (29080u, "NI PCI-5402", "nipci5402capabilities.json"),
                (29155u, "NI PCI-5406", "nipci5406capabilities.json"),
                (29032u, "NI PCI-5412", "nipci5412capabilities.json"),
                (28684u, "NI PCI-5421", "nipci5421capabilities.json"),
                (29079u, "NI PXI-5402", "nipxi5402capabilities.json"),
                (7760u, "NI PXI-5404", "nipxi5404capabilities.json"),
                (29154u, "NI PXI-5406", "nipxi5406capabilities.json"),
                (29031u, "NI PXI-5412", "nipxi5412capabilities.json"),
                (28683u, "NI PXI-5421", "nipxi5421capabilities.json"),
                (28943u, "NI PXI-5422", "nipxi5422capabilities.json"),
                (28945u, "NI PXI-5441", "nipxi5441capabilities.json"),
                (30933u, "NI PXIe-5413 (1CH)", "nipxie5413_1chcapabilities.json"),
                (30934u, "NI PXIe-5413 (2CH)", "nipxie5413_2chcapabilities.json"),
                (30935u, "NI PXIe-5423 (1CH)", "nipxie5423_1chcapabilities.json"),
                (30936u, "NI PXIe-5423 (2CH)", "nipxie5423_2chcapabilities.json"),
                (30937u, "NI PXIe-5433 (1CH)", "nipxie5433_1chcapabilities.json"),
                (30938u, "NI PXIe-5433 (2CH)", "nipxie5433_2chcapabilities.json"),
                (1921762500u, "NI PXIe-5442", "nipxie5442capabilities.json"),
                (1942275268u, "NI PXIe-5450", "nipxie5450capabilities.json"),
                (1921893572u, "NI PXIe-5451", "nipxie5451capabilities.json"),
            };

            foreach (var (productId, productName, capabilitiesFileName) in productIdsAndCapabilities)
            {
                // The helper returns just the given name, so each triple adds exactly one key.
                var productNamesForModelName = GetNamesForModelNameMapping(productId, productName);

                // An empty array would add no key for that product, leaving it reachable only by
                // ID.
                if (productNamesForModelName.Length > 0)
                {
                    foreach (var productNameForMapping in productNamesForModelName)
                    {
                        map.Add(productNameForMapping, capabilitiesFileName);
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// The nested using blocks dispose the reader and the resource stream even when reading
        /// throws.
        /// </summary>
        private static string ReadCapabilitiesFromJson(string jsonFileName)
        {
            using (Stream stream = GetManifestStreamForFileName(jsonFileName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Stream GetManifestStreamForFileName(string fileName)
        {
            Assembly assembly = typeof(CapabilitiesProvider).Assembly;

            string resourcePath;
            if (!_resourcePathsByFileName.TryGetValue(fileName, out resourcePath))
            {
                // Matches by suffix, ignoring case, so any dotted prefix in front of the file name
                // in the resource name is accepted.
                var resourceNames = assembly.GetManifestResourceNames()
                                            .Where(rn => rn.EndsWith(fileName, StringComparison.OrdinalIgnoreCase))
                                            .ToList();
                // Zero matches and several matches both fail here, so a file name that is also the
                // tail of another resource's name cannot be resolved.
                if (resourceNames.Count != 1)
                {
                    throw new InvalidOperationException("There is no embedded manifest with name " + fileName);
                }

                resourcePath = resourceNames[0];
                // Stored only after a unique match, so a lookup that failed is scanned again in
                // full on the next call.
                _resourcePathsByFileName[fileName] = resourcePath;
            }

            // GetManifestResourceStream returns null when no resource has exactly this name;
            // otherwise the caller owns the stream and must dispose it.
            return assembly.GetManifestResourceStream(resourcePath) ??
                        throw new InvalidOperationException("Unable to find manifest resource at " + resourcePath);
        }

        /// <summary>
        /// Always returns a one-element array holding the given name.
        /// </summary>
        private static string[] GetNamesForModelNameMapping(ulong productId, string productName)
        {
            return new[] { productName };
        }
    }
}
