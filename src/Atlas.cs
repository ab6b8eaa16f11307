/*
 * Parses a Spine-style text atlas into a map from sprite id to its bounds and offsets, and returns
 * null when the file does not exist. Lines are read in order. A line without a colon names a
 * region and starts a new item, and the key:value lines after it fill that item until the next
 * name arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

public class AtlasItem {
    public Spr sprite;
    public Rect bounds;
    public Rect offsets;
}

public static class Atlas {
    public static Dictionary<Spr, AtlasItem> ParseAtlas(string path) {
        if(!File.Exists(path)) {
            return null;
        }
        var lines = File.ReadAllText(path).Split("\n");

        Dictionary<Spr, AtlasItem> dict = new();

        AtlasItem item = null;

        for(int i = 0; i < lines.Length; i++) {
            string currentLine = lines[i].Trim();
            // The first line is always skipped, whatever it holds. Trim also strips the carriage
            // return left when CRLF text is split on newline only.
            if(string.IsNullOrWhiteSpace(currentLine) || i == 0) {
                continue;
            }
            if(currentLine.Contains(":")) {
                var split = currentLine.Split(":");
                // Page-level keys are dropped before the null check, so they may appear before any
                // region name; any other unrecognised key is ignored.
                if(split[0] == "size" || split[0] == "filter" ||  split[0] == "pma") {
                    continue;
                }
                if(item is null) {
                    throw new Exception($"Bad spine atlas, {path}, line {i}");
                }
                if(split[0] == "bounds") {
                    var xywh = split[1].Split(",");
                    item.bounds = new (int.Parse(xywh[0]), int.Parse(xywh[1]), int.Parse(xywh[2]), int.Parse(xywh[3]));
                }
                else if(split[0] == "offsets") {
                    var xywh = split[1].Split(",");
                    item.offsets = new (int.Parse(xywh[0]), int.Parse(xywh[1]), int.Parse(xywh[2]), int.Parse(xywh[3]));
                }
            }
            else {
                // An item is stored only when the next name line arrives, and the last one after
                // the loop. A repeated region name makes Add throw.
                if(item is not null) {
                    dict.Add(item.sprite, item);
                }
                item = new AtlasItem() {
                    sprite = SpriteMapping.strToId[currentLine],
                };
            }
        }
        if(item is not null) {
            dict.Add(item.sprite, item);
        }

        return dict;
    }
}
