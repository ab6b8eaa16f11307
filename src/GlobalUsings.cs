global using CobaltCore;
global using Cobalt.Core;
global using Leftovers;
global using FSPRO;
global using torberel.text;
