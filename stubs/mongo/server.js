// Stand-in for a MongoDB server, written for the SOMSight project (no real MongoDB can be had
// where it runs). It speaks enough of the MongoDB wire protocol (OP_QUERY handshake, OP_MSG)
// for the C# driver MongoDB.Driver 2.30: hello, find/getMore/killCursors, insert, update,
// delete, aggregate, count, distinct, findAndModify and a few admin commands. Queries, updates
// and pipelines run through mingo over in-memory collections; data is kept as EJSON in
// MONGO_DATA (default ./data.json) and rewritten after each change; a fresh MONGO_DATA can be
// filled from the seed file named by MONGO_SEED (see below).
// Start: npm ci && MONGO_PORT=27017 node server.js  (MONGO_DEBUG=1 logs each OP_MSG command and reply)
'use strict';
const net = require('net');
const fs = require('fs');
const path = require('path');
const { BSON, EJSON, Binary, ObjectId, BSONRegExp, Long } = require('bson');
const { Query, Aggregator } = require('mingo');
const { update: mingoUpdate } = require('mingo/updater');
const { isEqual } = require('mingo/util');

const PORT = +(process.env.MONGO_PORT || 27017);
const DATA = process.env.MONGO_DATA || path.join(__dirname, 'data.json');
const MAX_BSON = 16777216;

// ---- values: Binary is wrapped so mingo compares subtype + bytes (bson's Binary#toString is lossy)
class Bin {
  constructor(sub, hex) { this.sub = sub; this.hex = hex; }
  toString() { return `bin:${this.sub}:${this.hex}`; }
  valueOf() { return this.toString(); }
}
const isPlain = (v) => v !== null && typeof v === 'object' && (v.constructor === Object || Object.getPrototypeOf(v) === null);
const mapDoc = (v, f) => Array.isArray(v) ? v.map(f)
  : isPlain(v) ? Object.fromEntries(Object.entries(v).map(([k, x]) => [k, f(x)])) : undefined;
const reFlags = (opts) => [...new Set(opts)].filter((c) => 'imsu'.includes(c)).join('');
function toM(v) { // wire/EJSON form -> form handed to mingo and kept in memory
  if (v instanceof Binary) return new Bin(v.sub_type, Buffer.from(v.buffer.subarray(0, v.position)).toString('hex'));
  if (v instanceof BSONRegExp) return new RegExp(v.pattern, reFlags(v.options));
  return mapDoc(v, toM) ?? v;
}
function fromM(v) { // memory form -> values bson can write
  if (v instanceof Bin) return new Binary(Buffer.from(v.hex, 'hex'), v.sub);
  if (v instanceof RegExp) return new BSONRegExp(v.source, reFlags(v.flags));
  return mapDoc(v, fromM) ?? v;
}
const clone = (v) => mapDoc(v, clone) ?? (v instanceof Date ? new Date(+v) : v);

// ---- storage: dbs[db][coll] = array of documents
let dbs = {};
if (fs.existsSync(DATA)) dbs = toM(EJSON.parse(fs.readFileSync(DATA, 'utf8') || '{}'));
function save() {
  const tmp = DATA + '.tmp';
  fs.writeFileSync(tmp, EJSON.stringify(fromM(dbs), null, 1, { relaxed: false }));
  fs.renameSync(tmp, DATA);
}
// MONGO_SEED: a JSON file loaded into database MONGO_DB (default somsight) when MONGO_DATA does not exist
// yet: { "<collection>": { "guidFields": ["_id", ...], "documents": [ {...}, ... ] } }. The top-level
// fields named in guidFields hold Guids as strings and are stored as the C# driver writes them:
// Binary subtype 3 in .NET Guid.ToByteArray() order (first 4, next 2, next 2 bytes reversed).
// A "texts" row [TextIdentifier, Classification, English text, Spanish text?] is one translation
// (languages "1" and "2"), its _id made from the identifier.
const textDoc = ([id, cls, en, es]) => ({ _id: new Bin(3, require('crypto').createHash('md5').update(id).digest('hex')),
  TextIdentifier: id, DefaultText: en, Description: '', Classification: cls, IdSql: 0,
  Traduccions: [['1', en], ['2', es]].filter((t) => t[1] != null).map(([l, x]) => ({ LanguageCode: l, TranslationText: x })) });
function legacyGuid(s) {
  const b = Buffer.from(String(s).replace(/[{}-]/g, ''), 'hex');
  if (b.length !== 16) throw new Error(`[mongo-stub] seed: '${s}' is not a Guid`);
  for (const [i, n] of [[0, 4], [4, 2], [6, 2]]) b.subarray(i, i + n).reverse();
  return new Bin(3, b.toString('hex'));
}
if (process.env.MONGO_SEED && !fs.existsSync(DATA)) {
  const seed = EJSON.parse(fs.readFileSync(process.env.MONGO_SEED, 'utf8'));
  const db = (dbs[process.env.MONGO_DB || 'somsight'] ??= {});
  for (const [name, c] of Object.entries(seed)) {
    db[name] = (c.texts || []).map(textDoc).concat((c.documents || []).map((d) => {
      const doc = toM(d);
      for (const f of c.guidFields || []) if (typeof doc[f] === 'string') doc[f] = legacyGuid(doc[f]);
      return doc;
    }));
  }
  save();
}
const coll = (db, name, create) => {
  if (typeof name !== 'string') throw err(`collection name must be a string`, 73, 'InvalidNamespace');
  if (!dbs[db]?.[name] && create) (dbs[db] ??= {})[name] = [];
  return dbs[db]?.[name] ?? [];
};
function err(msg, code = 2, codeName = 'BadValue') { return Object.assign(new Error(msg), { code, codeName }); }

// ---- query helpers
const matcher = (q) => new Query(q || {});
function select(docs, c) { // c: {filter, sort, skip, limit, projection}
  let cur = matcher(c.filter).find(docs, c.projection && Object.keys(c.projection).length ? c.projection : undefined);
  if (c.sort && Object.keys(c.sort).length) cur = cur.sort(c.sort);
  if (c.skip) cur = cur.skip(c.skip);
  if (c.limit) cur = cur.limit(Math.abs(c.limit));
  return cur.all();
}
const project = (doc, proj) => doc && proj && Object.keys(proj).length ? matcher({}).find([doc], proj).all()[0] : doc;
function withId(doc) {
  if (doc._id !== undefined) return doc;
  return { _id: new ObjectId(), ...doc };
}
function applyUpdate(doc, u, q, arrayFilters, inserting) {
  if (Array.isArray(u)) return new Aggregator(u).run([clone(doc)])[0];
  const keys = Object.keys(u || {});
  if (!keys.length || !keys[0].startsWith('$')) { // replacement document keeps _id
    const { _id, ...rest } = clone(u);
    if (_id !== undefined && doc._id !== undefined && !isEqual(_id, doc._id))
      throw err("the (immutable) field '_id' was found to have been altered", 66, 'ImmutableField');
    const id = doc._id ?? _id;
    return id === undefined ? rest : { _id: id, ...rest };
  }
  const d = clone(doc);
  const { $setOnInsert, ...ops } = clone(u);
  if (Object.keys(ops).length) mingoUpdate(d, ops, arrayFilters, q);
  if (inserting && $setOnInsert) mingoUpdate(d, { $set: $setOnInsert });
  return d;
}
function upsertBase(q) { // equality fields of the query become fields of the new document
  const d = {};
  const set = (k, v) => {
    const ks = k.split('.'), last = ks.pop();
    ks.reduce((o, x) => (isPlain(o[x]) ? o[x] : (o[x] = {})), d)[last] = clone(v);
  };
  const walk = (q) => {
    for (const [k, v] of Object.entries(q || {})) {
      if (k === '$and') v.forEach(walk);
      else if (k.startsWith('$')) continue;
      else if (isPlain(v) && Object.keys(v).some((x) => x.startsWith('$'))) { if ('$eq' in v) set(k, v.$eq); }
      else set(k, v);
    }
  };
  walk(q);
  return d;
}
function upsertDoc(q, u, arrayFilters) {
  return withId(applyUpdate(upsertBase(q), u, undefined, arrayFilters, true));
}
function checkDupId(docs, doc, skip) {
  if (docs.some((x) => x !== skip && isEqual(x._id, doc._id)))
    throw err(`E11000 duplicate key error collection index: _id_ dup key: { _id: ${doc._id} }`, 11000, 'DuplicateKey');
}

// ---- cursors
const cursors = new Map();
let nextCursor = 1000 + Math.floor(Math.random() * 1e6);
function cursorReply(ns, docs, batchSize, first, single, id = nextCursor++) {
  const n = batchSize > 0 ? batchSize : docs.length;
  const batch = docs.slice(0, n);
  if (!single && docs.length > n) cursors.set(id, { ns, docs: docs.slice(n) }); else id = 0;
  return { cursor: { id: Long.fromNumber(id), ns, [first ? 'firstBatch' : 'nextBatch']: batch }, ok: 1 };
}

// ---- commands (name lower-cased -> handler(cmd, db))
function hello() {
  return {
    ismaster: true, isWritablePrimary: true, helloOk: true, maxBsonObjectSize: MAX_BSON,
    maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000, localTime: new Date(),
    logicalSessionTimeoutMinutes: 30, connectionId: 1, minWireVersion: 0, maxWireVersion: 17,
    readOnly: false, ok: 1,
  };
}
const commands = {
  hello, ismaster: hello,
  ping: () => ({ ok: 1 }),
  buildinfo: () => ({ version: '6.0.0', versionArray: [6, 0, 0, 0], gitVersion: 'somsight-stub', bits: 64, maxBsonObjectSize: MAX_BSON, ok: 1 }),
  endsessions: () => ({ ok: 1 }),
  getlasterror: () => ({ n: 0, err: null, ok: 1 }),
  listdatabases: () => ({ databases: Object.keys(dbs).map((name) => ({ name, sizeOnDisk: 0, empty: false })), totalSize: 0, ok: 1 }),
  listcollections: (c, db) => {
    const all = Object.keys(dbs[db] || {}).map((name) => ({ name, type: 'collection', options: {}, info: { readOnly: false } }));
    const docs = select(all, { filter: c.filter });
    return cursorReply(`${db}.$cmd.listCollections`, c.nameOnly ? docs.map(({ name, type }) => ({ name, type })) : docs, c.cursor?.batchSize, true);
  },
  listindexes: (c, db) => cursorReply(`${db}.${c.listIndexes}`, [{ v: 2, key: { _id: 1 }, name: '_id_' }], 0, true),
  create: (c, db) => { coll(db, c.create, true); save(); return { ok: 1 }; },
  createindexes: (c, db) => { coll(db, c.createIndexes, true); save(); return { createdCollectionAutomatically: false, numIndexesBefore: 1, numIndexesAfter: 1, ok: 1 }; },
  dropindexes: () => ({ nIndexesWas: 1, ok: 1 }),
  drop: (c, db) => { if (dbs[db]) delete dbs[db][c.drop]; save(); return { ns: `${db}.${c.drop}`, nIndexesWas: 1, ok: 1 }; },
  dropdatabase: (c, db) => { delete dbs[db]; save(); return { dropped: db, ok: 1 }; },

  find: (c, db) => {
    const docs = select(coll(db, c.find), c);
    return cursorReply(`${db}.${c.find}`, docs, c.batchSize, true, c.singleBatch || c.limit < 0);
  },
  getmore: (c) => {
    const id = Number(c.getMore);
    const cur = cursors.get(id);
    if (!cur) throw err(`cursor id ${id} not found`, 43, 'CursorNotFound');
    cursors.delete(id);
    return cursorReply(cur.ns, cur.docs, c.batchSize, false, false, id);
  },
  killcursors: (c) => {
    const ids = (c.cursors || []).map(Number);
    const killed = ids.filter((id) => cursors.delete(id));
    return { cursorsKilled: killed.map((i) => Long.fromNumber(i)), cursorsNotFound: ids.filter((i) => !killed.includes(i)).map((i) => Long.fromNumber(i)), cursorsAlive: [], cursorsUnknown: [], ok: 1 };
  },

  insert: (c, db) => writeEach(c, c.documents, (doc) => {
    const docs = coll(db, c.insert, true);
    const d = withId(doc);
    checkDupId(docs, d);
    docs.push(d);
    return { n: 1 };
  }),
  update: (c, db) => {
    const upserted = [];
    const r = writeEach(c, c.updates, (u, index) => {
      const docs = coll(db, c.update, !!u.upsert);
      const hits = select(docs, { filter: u.q, limit: u.multi ? 0 : 1 });
      if (!hits.length) {
        if (!u.upsert) return { n: 0, nModified: 0 };
        const d = upsertDoc(u.q, u.u, u.arrayFilters);
        checkDupId(docs, d);
        docs.push(d);
        upserted.push({ index, _id: d._id });
        return { n: 1, nModified: 0 };
      }
      let nModified = 0;
      for (const old of hits) {
        const d = applyUpdate(old, u.u, u.q, u.arrayFilters);
        checkDupId(docs, d, old);
        if (!isEqual(old, d)) { docs[docs.indexOf(old)] = d; nModified++; }
      }
      return { n: hits.length, nModified };
    });
    if (upserted.length) r.upserted = upserted;
    return r;
  },
  delete: (c, db) => writeEach(c, c.deletes, (d) => {
    const docs = coll(db, c.delete);
    const hits = new Set(select(docs, { filter: d.q, limit: d.limit ? 1 : 0 }));
    if (hits.size) dbs[db][c.delete] = docs.filter((x) => !hits.has(x));
    return { n: hits.size };
  }),
  findandmodify: (c, db) => {
    const name = c.findAndModify ?? c.findandmodify;
    const docs = coll(db, name, !!c.upsert);
    const old = select(docs, { filter: c.query, sort: c.sort, limit: 1 })[0];
    let value = null, leo = { n: 0 };
    if (c.remove) {
      if (old) { docs.splice(docs.indexOf(old), 1); value = old; leo = { n: 1 }; }
    } else if (old) {
      const d = applyUpdate(old, c.update, c.query, c.arrayFilters);
      checkDupId(docs, d, old);
      docs[docs.indexOf(old)] = d;
      value = c.new ? d : old;
      leo = { n: 1, updatedExisting: true };
    } else if (c.upsert) {
      const d = upsertDoc(c.query, c.update, c.arrayFilters);
      checkDupId(docs, d);
      docs.push(d);
      value = c.new ? d : null;
      leo = { n: 1, updatedExisting: false, upserted: d._id };
    }
    if (leo.n) save();
    return { lastErrorObject: leo, value: project(value, c.fields), ok: 1 };
  },
  aggregate: (c, db) => {
    const src = typeof c.aggregate === 'string' ? coll(db, c.aggregate) : [];
    if ((c.pipeline || []).some((s) => s.$out || s.$merge)) throw err('$out/$merge are not supported by this stand-in');
    const docs = new Aggregator(c.pipeline || [], { processingMode: 1 /* CLONE_INPUT */ }).run(src);
    const ns = typeof c.aggregate === 'string' ? `${db}.${c.aggregate}` : `${db}.$cmd.aggregate`;
    return cursorReply(ns, docs, c.cursor?.batchSize, true);
  },
  count: (c, db) => ({ n: select(coll(db, c.count), { filter: c.query, skip: c.skip, limit: c.limit }).length, ok: 1 }),
  distinct: (c, db) => {
    const pipe = [{ $match: c.query || {} }, { $project: { _id: 0, v: '$' + c.key } }, { $unwind: '$v' }, { $group: { _id: null, vs: { $addToSet: '$v' } } }];
    const r = new Aggregator(pipe, { processingMode: 1 }).run(coll(db, c.distinct));
    return { values: r[0]?.vs ?? [], ok: 1 };
  },
};
// runs one write per item; ordered writes stop at the first error; saves once at the end
function writeEach(c, items, fn) {
  const res = { n: 0, ok: 1 };
  const writeErrors = [];
  let changed = false;
  (items || []).some((item, index) => {
    try {
      const r = fn(item, index);
      res.n += r.n;
      if ('nModified' in r) res.nModified = (res.nModified || 0) + r.nModified;
      if (r.n) changed = true;
      return false;
    } catch (e) {
      writeErrors.push({ index, code: e.code || 2, errmsg: e.message });
      return c.ordered !== false;
    }
  });
  if (c.update !== undefined) res.nModified ??= 0;
  if (writeErrors.length) res.writeErrors = writeErrors;
  if (changed) save();
  return res;
}

function runCommand(cmd, db) {
  const name = Object.keys(cmd)[0] || '';
  const fn = commands[name.toLowerCase()];
  if (!fn) return { ok: 0, errmsg: `no such command: '${name}'`, code: 59, codeName: 'CommandNotFound' };
  try {
    return fn(cmd, cmd.$db || db || 'test');
  } catch (e) {
    if (!e.code) console.error(`[mongo-stub] ${name}:`, e);
    return { ok: 0, errmsg: e.message, code: e.code || 2, codeName: e.codeName || 'BadValue' };
  }
}

// ---- wire protocol
const DECODE = { promoteValues: true, bsonRegExp: true };
const decode = (buf) => toM(BSON.deserialize(buf, DECODE));
const encode = (doc) => Buffer.from(BSON.serialize(fromM(doc)));
function frame(requestId, responseTo, opCode, body) {
  const h = Buffer.alloc(16);
  h.writeInt32LE(16 + body.length, 0); h.writeInt32LE(requestId, 4);
  h.writeInt32LE(responseTo, 8); h.writeInt32LE(opCode, 12);
  return Buffer.concat([h, body]);
}
let nextReq = 1;
function handle(sock, msg) {
  const requestId = msg.readInt32LE(4), opCode = msg.readInt32LE(12);
  if (opCode === 2004) { // OP_QUERY: only the handshake (and other commands on <db>.$cmd)
    const end = msg.indexOf(0, 20);
    const ns = msg.toString('utf8', 20, end);
    let q = decode(msg.subarray(end + 9));
    if (q.$query || q.query) q = q.$query || q.query;
    const reply = ns.endsWith('.$cmd') ? runCommand(q, ns.slice(0, -5))
      : { $err: 'OP_QUERY is only supported for commands', code: 352, ok: 0 };
    const doc = encode(reply);
    const head = Buffer.alloc(20);
    head.writeInt32LE(reply.$err ? 2 : 0, 0); head.writeInt32LE(1, 16); // flags, cursorID 0, startingFrom 0, numberReturned 1
    sock.write(frame(nextReq++, requestId, 1, Buffer.concat([head, doc])));
    return;
  }
  if (opCode !== 2013) { console.error(`[mongo-stub] unsupported opcode ${opCode}`); sock.destroy(); return; }
  const flags = msg.readUInt32LE(16);
  const end = msg.length - (flags & 1 ? 4 : 0);
  let pos = 20, cmd = {};
  const seqs = [];
  while (pos < end) {
    const kind = msg[pos++], size = msg.readInt32LE(pos);
    if (kind === 0) cmd = decode(msg.subarray(pos, pos + size));
    else if (kind === 1) {
      const idEnd = msg.indexOf(0, pos + 4);
      const docs = [];
      for (let p = idEnd + 1; p < pos + size; p += msg.readInt32LE(p)) docs.push(decode(msg.subarray(p, p + msg.readInt32LE(p))));
      seqs.push([msg.toString('utf8', pos + 4, idEnd), docs]);
    } else throw new Error(`bad OP_MSG section kind ${kind}`);
    pos += size;
  }
  for (const [id, docs] of seqs) cmd[id] = (cmd[id] || []).concat(docs);
  const reply = runCommand(cmd);
  if (process.env.MONGO_DEBUG) console.log('>>', EJSON.stringify(fromM(cmd)), '\n<<', EJSON.stringify(fromM(reply)));
  if (flags & 2) return; // moreToCome: the client wants no answer
  const body = encode(reply);
  const head = Buffer.alloc(5); // flagBits 0, section kind 0
  sock.write(frame(nextReq++, requestId, 2013, Buffer.concat([head, body])));
}

const server = net.createServer((sock) => {
  let buf = Buffer.alloc(0);
  sock.on('data', (d) => {
    buf = buf.length ? Buffer.concat([buf, d]) : d;
    while (buf.length >= 4) {
      const len = buf.readInt32LE(0);
      if (len < 16 || len > 64 * 1024 * 1024) { sock.destroy(); return; }
      if (buf.length < len) break;
      const msg = buf.subarray(0, len);
      buf = buf.subarray(len);
      try { handle(sock, msg); } catch (e) { console.error('[mongo-stub] bad message:', e); sock.destroy(); return; }
    }
  });
  sock.on('error', () => {});
});
server.listen(PORT, '127.0.0.1', () => console.log(`[mongo-stub] listening on 127.0.0.1:${PORT}, data in ${DATA}`));
for (const s of ['SIGINT', 'SIGTERM']) process.on(s, () => process.exit(0)); // data is written synchronously
