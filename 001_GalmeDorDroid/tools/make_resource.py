#!/usr/bin/env python3
"""Writes Resource.designer.cs, the Xamarin `Resource` class, from Resources/ with Debian's aapt.

Usage: make_resource.py OUTPUT.cs [PROJECT_DIR]   (PROJECT_DIR defaults to the folder above tools/)
aapt wants lower-case file names: it gets lower-cased copies, and the C# gets the original names back.
Needs the packages aapt and android-framework-res (or ANDROID_JAR pointing at an android.jar).
"""
import glob, os, re, shutil, subprocess, sys, tempfile

# R.java class -> Xamarin class
KINDS = [("layout", "Layout"), ("id", "Id"), ("string", "String"), ("drawable", "Drawable"),
         ("color", "Color"), ("anim", "Animation"), ("raw", "Raw")]


def framework():
    candidates = [os.environ.get("ANDROID_JAR", ""), "/usr/share/android-framework-res/framework-res.apk"]
    candidates += sorted(glob.glob("/usr/lib/android-sdk/platforms/android-*/android.jar"), reverse=True)
    for path in candidates:
        if path and os.path.isfile(path):
            return path
    sys.exit("make_resource: no Android framework found; install the packages aapt and android-framework-res")


def main():
    if len(sys.argv) < 2:
        sys.exit(__doc__)
    out = os.path.abspath(sys.argv[1])
    proj = os.path.abspath(sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(__file__), ".."))
    res = os.path.join(proj, "Resources")
    manifest = os.path.join(proj, "Properties", "AndroidManifest.xml")
    original = {}  # (folder kind, lower-case name) -> name as written
    with tempfile.TemporaryDirectory() as tmp:
        tmp_res, gen = os.path.join(tmp, "res"), os.path.join(tmp, "gen")
        os.makedirs(gen)
        for folder in sorted(os.listdir(res)):
            if not os.path.isdir(os.path.join(res, folder)):
                continue
            os.makedirs(os.path.join(tmp_res, folder))
            kind = folder.split("-")[0]
            for name in sorted(os.listdir(os.path.join(res, folder))):
                stem, low = name.split(".")[0], name.split(".")[0].lower()
                if original.setdefault((kind, low), stem) != stem:
                    sys.exit(f"make_resource: {folder}/{name} and {original[(kind, low)]} differ only in case")
                shutil.copyfile(os.path.join(res, folder, name), os.path.join(tmp_res, folder, name.lower()))
        cmd = ["aapt", "package", "-f", "-m", "-M", manifest, "-S", tmp_res, "-I", framework(), "-J", gen]
        if subprocess.run(cmd).returncode != 0:
            sys.exit("make_resource: aapt failed")
        r_java = glob.glob(os.path.join(gen, "**", "R.java"), recursive=True)[0]
        values, kind = {}, None
        for line in open(r_java, encoding="utf-8"):
            m = re.search(r"\bclass (\w+)", line)
            if m:
                kind = m.group(1)
            m = re.search(r"\bint (\w+)=(0x[0-9a-fA-F]+);", line)
            if m and kind:
                values.setdefault(kind, []).append((original.get((kind, m.group(1)), m.group(1)), m.group(2)))
    lines = ['[assembly: global::Android.Runtime.ResourceDesignerAttribute("GalmeDor.Droid.Resource", IsApplication=true)]',
             "", "namespace GalmeDor.Droid", "{", "\tpublic partial class Resource", "\t{"]
    for kind, cls in KINDS:
        lines += ["\t\tpublic partial class " + cls, "\t\t{"]
        lines += [f"\t\t\tpublic const int {name} = {value};" for name, value in values.get(kind, [])]
        lines += ["\t\t}", ""]
    lines[-1] = "\t}"
    lines += ["}", ""]
    os.makedirs(os.path.dirname(out), exist_ok=True)
    with open(out, "w", encoding="utf-8", newline="\n") as f:
        f.write("\n".join(lines))


if __name__ == "__main__":
    main()
