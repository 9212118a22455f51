#!/usr/bin/env python3
# Stand-in for the game's update servers (sub-packages, resource updates, app updates): a folder that the shipped
# server list (ServerIndexConfig.bytes) names, read by the game through the WWW stand-in. This script writes it:
#   SubPackage/windows/SubPackageFileList.json and a_1.zip  - one small sub-package (a zip of .bytes/.png files)
#   Resource/1.0.0/windows/FileList.json                    - the resource list of version 1.0.0: nothing to update
# Run it from anywhere: python3 make_update_server.py
import hashlib
import io
import json
import os
import zipfile

HERE = os.path.dirname(os.path.abspath(__file__))


def write(path, data):
    path = os.path.join(HERE, path)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)


package = io.BytesIO()
with zipfile.ZipFile(package, "w", zipfile.ZIP_DEFLATED) as z:
    z.writestr(zipfile.ZipInfo("subpackage_1.bytes", (2017, 1, 1, 0, 0, 0)), b"sub-package 1\n" * 64)
data = package.getvalue()
write("SubPackage/windows/a_1.zip", data)
write("SubPackage/windows/SubPackageFileList.json", json.dumps(
    {"files": [{"filename": "a_1.zip", "md5": hashlib.md5(data).hexdigest(), "size": len(data)}]}, indent=1).encode())
write("Resource/1.0.0/windows/FileList.json", json.dumps(
    {"fromVersion": "1.0.0", "toVersion": "1.0.0", "versionDes": "", "files": [], "cfg": []}, indent=1).encode())
