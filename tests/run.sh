#!/usr/bin/env bash
# Builds Printme, then prints small XPS files through it under Mono into a spool folder.
cd "$(dirname "$0")/.." && dotnet build src -nologo -v q >/dev/null || exit 1
T=$(mktemp -d); export PRINTME_SPOOL=$T; mkdir $T/P; pass=0; fail=0
python3 -c "import sys, zipfile
for n in (1, 2):
    with zipfile.ZipFile('%s/%d.xps' % (sys.argv[1], n), 'w') as z:
        for p in range(n): z.writestr('Documents/1/Pages/%d.fpage' % p, '<FixedPage/>')" $T
echo 'not a zip' > $T/bad.xps
run() {
  mono src/bin/Debug/net48/Printme.exe "$@" 2>/dev/null; rc=$?
  log=$(paste -sd'|' $T/P/printed.log 2>/dev/null); left=$(ls $T/P); rm -rf $T/P; mkdir $T/P
}
check() { if [ "$2" = "$3" ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL $1: got '$2', want '$3'"; fi; }

run P 2 1 1 $T/2.xps
check "two copies, long edge, portrait" "$rc|$log|$left" "0|mycafe printer;$T/2.xps;2;2;TwoSidedLongEdge;Portrait|printed.log"
run P 1 2 0 $T/1.xps; a=$log; run P 1 3 1 $T/1.xps
check "short edge landscape; duplex 3 keeps one-sided" "$a|$log" \
  "mycafe printer;$T/1.xps;1;1;TwoSidedShortEdge;Landscape|mycafe printer;$T/1.xps;1;1;OneSided;Portrait"
run P 0 1 1 $T/1.xps; a="$rc|$log"; run P 1 1 1
check "copies 0; four arguments" "$a|$rc|$log" "0||0|"
run P 1 1 1 $T/bad.xps
check "corrupted file" "$((rc != 0))|$log|$left" "1||"
run P x 1 1 $T/1.xps
check "non-numeric copies" "$((rc != 0))|$log" "1|"
echo 'other;job' > $T/P/0.job; run P 1 1 1 $T/1.xps
check "waiting job printed first" "$log|$left" "other;job|mycafe printer;$T/1.xps;1;1;TwoSidedLongEdge;Portrait|printed.log"

rm -rf $T
echo "$pass passed, $fail failed"
[ $fail = 0 ]
