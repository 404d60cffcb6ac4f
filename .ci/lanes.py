#!/usr/bin/env python3
# CI's test run. Every full-start test (the GameStart collection) runs in a new process: a start
# leaves the engine stand-in's objects behind, and they slow every later frame of the process.
# The processes run on LANES lanes (default 4) side by side; each lane has its own player folder
# (UNITY_PLAYER_ROOT) whose client settings name the lane's own server ports, which the server
# stand-in takes from PROJECTX_TCP_PORT/PROJECTX_HTTP_PORT. The other tests share one process.
# Usage: lanes.py RESULTS_DIR; prints a line a test process, the failed ones' output, and the sums.
import glob, os, queue, re, shutil, subprocess, sys, threading, time

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
project = os.path.join(root, 'tests', 'ProjectX.Tests', 'ProjectX.Tests.csproj')
results = os.path.abspath(sys.argv[1])
lanes = int(os.environ.get('LANES', '4'))
os.makedirs(results, exist_ok=True)


def listed_tests():
    text = subprocess.run(['dotnet', 'test', project, '--no-build', '-nologo', '--list-tests'],
                          capture_output=True, text=True, check=True).stdout
    lines = text.split('The following Tests are available:', 1)[1].splitlines()
    return sorted({line.strip().split('(')[0] for line in lines if line.startswith('    ')})


def full_start_classes():
    classes = set()
    attribute = re.compile(r'\[Collection\((?:GameStartTests\.)?Name\)\]\s*public\s+(?:partial\s+)?class\s+(\w+)')
    for path in glob.glob(os.path.join(root, 'tests', 'ProjectX.Tests', '**', '*.cs'), recursive=True):
        source = open(path, encoding='utf-8-sig').read()
        namespace = re.search(r'namespace\s+([\w.]+)', source)
        names = attribute.findall(source)
        if 'partial class GameStartTests' in source:
            names.append('GameStartTests')
        for name in names:
            classes.add(namespace.group(1) + '.' + name + '.')
    return classes


heavy = full_start_classes()
jobs = [('FullyQualifiedName=' + test, test) for test in listed_tests() if any(test.startswith(c) for c in heavy)]
jobs.insert(0, ('&'.join('FullyQualifiedName!~' + c for c in sorted(heavy)), 'the other tests'))
work = queue.Queue()
for number, job in enumerate(jobs):
    work.put((number,) + job)
failed_logs, first_failures, lock = [], [], threading.Lock()


def lane(k):
    player = os.path.join(results, 'lane%d' % k, 'UnityPlayer')
    shutil.rmtree(player, ignore_errors=True)
    shutil.copytree(os.path.join(os.path.dirname(project), 'bin', 'Debug', 'net10.0', 'UnityPlayer', 'Data'),
                    os.path.join(player, 'Data'))
    tcp, http = 9500 + 10 * k, 9501 + 10 * k
    for name in ('GameClientSetting.json', os.path.join('Config', 'GameConfig.txt')):
        path = os.path.join(player, 'Data', 'StreamingAssets', name)
        text = open(path, encoding='utf-8-sig').read()
        open(path, 'w', encoding='utf-8').write(text.replace('9100', str(tcp)).replace('9101', str(http)))
    env = dict(os.environ, UNITY_PLAYER_ROOT=player, PROJECTX_TCP_PORT=str(tcp), PROJECTX_HTTP_PORT=str(http))
    while True:
        try:
            number, test_filter, name = work.get_nowait()
        except queue.Empty:
            return
        # A full-start test that fails runs once more in a new process (its first log is printed
        # too); it fails only when both runs fail.
        attempts = ('', 'b') if number > 0 else ('',)
        for attempt in attempts:
            log = os.path.join(results, 'job%03d%s.log' % (number, attempt))
            start = time.time()
            with open(log, 'w') as output:
                rc = subprocess.call(['dotnet', 'test', project, '--no-build', '-nologo', '--filter', test_filter,
                                      '--logger', 'trx;LogFileName=job%03d%s.trx' % (number, attempt), '--results-directory', results],
                                     stdout=output, stderr=subprocess.STDOUT, env=env)
            with lock:
                print('[lane %d] %s %s (%d s)' % (k, 'passed' if rc == 0 else 'FAILED', name, time.time() - start), flush=True)
                if rc != 0:
                    (failed_logs if attempt == attempts[-1] else first_failures).append(log)
            if rc == 0:
                if attempt:
                    os.remove(os.path.join(results, 'job%03d.trx' % number))
                break


threads = [threading.Thread(target=lane, args=(k,)) for k in range(lanes)]
for thread in threads:
    thread.start()
for thread in threads:
    thread.join()
for log in first_failures + failed_logs:
    print('==== ' + log)
    print(open(log, errors='replace').read())
passed = failed = 0
for trx in glob.glob(os.path.join(results, '*.trx')):
    counters = re.search(r'<Counters [^>]*', open(trx, encoding='utf-8-sig').read()).group(0)
    passed += int(re.search(r'passed="(\d+)"', counters).group(1))
    failed += int(re.search(r'failed="(\d+)"', counters).group(1))
print('%d passed, %d failed' % (passed, failed))
sys.exit(1 if failed_logs else 0)
