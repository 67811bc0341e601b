#!/usr/bin/env bash
# Encodes every Resources/*.textproto into the .bytes file of the same name with protoc from the NuGet package
# Google.Protobuf.Tools (restored into the NuGet cache if missing). Each source names its schema in src/Config
# and its root message in its first lines: "# proto-file: X.proto" and "# proto-message: Y".
set -euo pipefail
cd "$(dirname "$0")"
version=3.36.2
tools="${NUGET_PACKAGES:-$HOME/.nuget/packages}/google.protobuf.tools/$version/tools"
case "$(uname -s)-$(uname -m)" in
	Linux-x86_64) protoc="$tools/linux_x64/protoc" ;;
	Linux-aarch64|Linux-arm64) protoc="$tools/linux_aarch64/protoc" ;;
	Darwin-*) protoc="$tools/macosx_x64/protoc" ;;
	*) echo "encode.sh: no protoc for $(uname -s)-$(uname -m)" >&2; exit 1 ;;
esac
if [ ! -f "$protoc" ]; then
	tmp="$(mktemp -d)"
	printf '<Project Sdk="Microsoft.NET.Sdk"><PropertyGroup><TargetFramework>net10.0</TargetFramework></PropertyGroup><ItemGroup><PackageReference Include="Google.Protobuf.Tools" Version="%s" /></ItemGroup></Project>\n' "$version" > "$tmp/restore.csproj"
	dotnet restore "$tmp/restore.csproj" > /dev/null
	rm -rf "$tmp"
fi
if [ ! -x "$protoc" ]; then
	cp "$protoc" "${TMPDIR:-/tmp}/protoc-$version"
	protoc="${TMPDIR:-/tmp}/protoc-$version"
	chmod +x "$protoc"
fi
for source in *.textproto; do
	file="$(sed -n 's/^# proto-file: *//p' "$source")"
	message="$(sed -n 's/^# proto-message: *//p' "$source")"
	"$protoc" -I ../src/Config --encode="$message" "$file" < "$source" > "${source%.textproto}.bytes"
done
